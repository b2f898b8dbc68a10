// Stand-in for the kociemba two-phase cube solver library used by the original game (CubieColor, FaceCube), written for this project.
using System;

/// <summary>
/// Facelet colours, each named after the face whose centre carries it.
/// </summary>
public enum CubieColor { U, R, F, D, L, B }

/// <summary>
/// The cube at facelet level: 54 facelets in U, R, F, D, L, B face order, nine per face in reading
/// order (U1..U9, R1..R9, F1..F9, D1..D9, L1..L9, B1..B9). Viewing directions: U from above with B at
/// the top, D from below with F at the top, R/F/L/B from outside with U at the top.
/// </summary>
public class FaceCube
{
	internal const string FaceLetters = "URFDLB";

	/// <summary>Facelet indices of each corner position, U/D facelet first, then clockwise.</summary>
	internal static readonly int[][] CornerFacelet =
	{
		new[] { 8, 9, 20 },   // URF: U9 R1 F3
		new[] { 6, 18, 38 },  // UFL: U7 F1 L3
		new[] { 0, 36, 47 },  // ULB: U1 L1 B3
		new[] { 2, 45, 11 },  // UBR: U3 B1 R3
		new[] { 29, 26, 15 }, // DFR: D3 F9 R7
		new[] { 27, 44, 24 }, // DLF: D1 L9 F7
		new[] { 33, 53, 42 }, // DBL: D7 B9 L7
		new[] { 35, 17, 51 }  // DRB: D9 R9 B7
	};

	/// <summary>Colours of each corner cubie, in the same order as CornerFacelet.</summary>
	internal static readonly CubieColor[][] CornerColor =
	{
		new[] { CubieColor.U, CubieColor.R, CubieColor.F },
		new[] { CubieColor.U, CubieColor.F, CubieColor.L },
		new[] { CubieColor.U, CubieColor.L, CubieColor.B },
		new[] { CubieColor.U, CubieColor.B, CubieColor.R },
		new[] { CubieColor.D, CubieColor.F, CubieColor.R },
		new[] { CubieColor.D, CubieColor.L, CubieColor.F },
		new[] { CubieColor.D, CubieColor.B, CubieColor.L },
		new[] { CubieColor.D, CubieColor.R, CubieColor.B }
	};

	/// <summary>Facelet indices of each edge position; the first one is the U/D (or F/B for slice edges) facelet.</summary>
	internal static readonly int[][] EdgeFacelet =
	{
		new[] { 5, 10 },  // UR: U6 R2
		new[] { 7, 19 },  // UF: U8 F2
		new[] { 3, 37 },  // UL: U4 L2
		new[] { 1, 46 },  // UB: U2 B2
		new[] { 32, 16 }, // DR: D6 R8
		new[] { 28, 25 }, // DF: D2 F8
		new[] { 30, 43 }, // DL: D4 L8
		new[] { 34, 52 }, // DB: D8 B8
		new[] { 23, 12 }, // FR: F6 R4
		new[] { 21, 41 }, // FL: F4 L6
		new[] { 50, 39 }, // BL: B6 L4
		new[] { 48, 14 }  // BR: B4 R6
	};

	/// <summary>Colours of each edge cubie, in the same order as EdgeFacelet.</summary>
	internal static readonly CubieColor[][] EdgeColor =
	{
		new[] { CubieColor.U, CubieColor.R },
		new[] { CubieColor.U, CubieColor.F },
		new[] { CubieColor.U, CubieColor.L },
		new[] { CubieColor.U, CubieColor.B },
		new[] { CubieColor.D, CubieColor.R },
		new[] { CubieColor.D, CubieColor.F },
		new[] { CubieColor.D, CubieColor.L },
		new[] { CubieColor.D, CubieColor.B },
		new[] { CubieColor.F, CubieColor.R },
		new[] { CubieColor.F, CubieColor.L },
		new[] { CubieColor.B, CubieColor.L },
		new[] { CubieColor.B, CubieColor.R }
	};

	internal readonly CubieColor[] f = new CubieColor[54];

	/// <summary>
	/// Reads 54 facelet letters (U, R, F, D, L, B). Throws ArgumentException for a wrong length or an
	/// unknown letter.
	/// </summary>
	public FaceCube(string cubeString)
	{
		if (cubeString == null || cubeString.Length != 54)
		{
			throw new ArgumentException("A facelet string must have 54 characters.");
		}
		for (int i = 0; i < 54; i++)
		{
			int c = FaceLetters.IndexOf(cubeString[i]);
			if (c < 0)
			{
				throw new ArgumentException("Unknown facelet letter '" + cubeString[i] + "'.");
			}
			f[i] = (CubieColor)c;
		}
	}

	/// <summary>
	/// Maps the facelets to corner/edge permutation and orientation. A corner or edge whose colours
	/// match no cubie gets the position value -1, which verify() reports as -4 or -2.
	/// </summary>
	public CubieCube toCubieCube()
	{
		CubieCube cc = new CubieCube();
		for (int i = 0; i < 8; i++)
		{
			cc.cp[i] = -1;
			cc.co[i] = 0;
			int ori;
			for (ori = 0; ori < 3; ori++)
			{
				CubieColor c = f[CornerFacelet[i][ori]];
				if (c == CubieColor.U || c == CubieColor.D)
				{
					break;
				}
			}
			if (ori == 3)
			{
				continue;
			}
			CubieColor col1 = f[CornerFacelet[i][(ori + 1) % 3]];
			CubieColor col2 = f[CornerFacelet[i][(ori + 2) % 3]];
			for (int j = 0; j < 8; j++)
			{
				if (f[CornerFacelet[i][ori]] == CornerColor[j][0] && col1 == CornerColor[j][1] && col2 == CornerColor[j][2])
				{
					cc.cp[i] = j;
					cc.co[i] = ori;
					break;
				}
			}
		}
		for (int i = 0; i < 12; i++)
		{
			cc.ep[i] = -1;
			cc.eo[i] = 0;
			CubieColor a = f[EdgeFacelet[i][0]];
			CubieColor b = f[EdgeFacelet[i][1]];
			for (int j = 0; j < 12; j++)
			{
				if (a == EdgeColor[j][0] && b == EdgeColor[j][1])
				{
					cc.ep[i] = j;
					cc.eo[i] = 0;
					break;
				}
				if (a == EdgeColor[j][1] && b == EdgeColor[j][0])
				{
					cc.ep[i] = j;
					cc.eo[i] = 1;
					break;
				}
			}
		}
		return cc;
	}
}
