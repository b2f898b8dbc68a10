// Stand-in for the kociemba two-phase cube solver library used by the original game (Search), written for this project.
using System;
using System.Diagnostics;
using System.Text;

/// <summary>
/// Two-phase solver (Kociemba's algorithm). Phase 1 brings the cube into G1 = &lt;U, D, R2, L2, F2, B2&gt;
/// (corner twist, edge flip and UD-slice position solved) by IDA* over all 18 moves; each phase-1
/// solution is handed to phase 2, which solves inside G1 by IDA* within the remaining length.
/// Phase-1 lengths are tried in increasing order. The first solution within maxDepth is kept, then the
/// search goes on for shorter totals for a fixed number of search nodes (so answers do not depend on
/// machine speed), and the shortest found is returned.
/// </summary>
public static class Search
{
	private const int TimeoutMilliseconds = 10000;

	/// <summary>
	/// Solves a 54-facelet cube (see FaceCube). Returns the moves as one letter per clockwise quarter
	/// turn (U R F D L B), the letter followed by '!' for a counter-clockwise quarter turn and the letter
	/// twice for a half turn, with no separators; at most maxDepth face turns; "" for a solved cube.
	/// Errors: "Error 1" not exactly nine facelets of each colour (or a bad string), 2 not all edges
	/// exactly once, 3 edge flip, 4 not all corners exactly once, 5 corner twist, 6 parity,
	/// 7 no solution within maxDepth, 8 timeout.
	/// </summary>
	public static string solution(string facelets, int maxDepth)
	{
		if (facelets == null || facelets.Length != 54)
		{
			return "Error 1";
		}
		int[] count = new int[6];
		for (int i = 0; i < 54; i++)
		{
			int c = FaceCube.FaceLetters.IndexOf(facelets[i]);
			if (c < 0)
			{
				return "Error 1";
			}
			count[c]++;
		}
		for (int i = 0; i < 6; i++)
		{
			if (count[i] != 9)
			{
				return "Error 1";
			}
		}

		CubieCube cc = new FaceCube(facelets).toCubieCube();
		int v = cc.verify();
		if (v != 0)
		{
			return "Error " + Math.Abs(v);
		}
		if (maxDepth < 0)
		{
			return "Error 7";
		}

		KociembaTables.Init();
		return new Solver(cc, maxDepth).Run();
	}

	/// <summary>State of one search, so concurrent calls do not share anything but the read-only tables.</summary>
	private sealed class Solver
	{
		private const int Found = 1, NotFound = 0, Stop = -1;

		/// <summary>
		/// Search nodes spent, after the first solution, looking for shorter ones. A node budget rather
		/// than a time budget keeps the answer the same on every machine.
		/// </summary>
		private const long ImproveNodes = 1000000;

		private readonly CubieCube start;
		private readonly int[] moves1, moves2;
		private readonly Stopwatch clock = Stopwatch.StartNew();
		private int maxTotal;
		private long nodes, nodeLimit = long.MaxValue;
		private bool timedOut;
		private string best;

		internal Solver(CubieCube start, int maxDepth)
		{
			this.start = start;
			maxTotal = maxDepth;
			moves1 = new int[maxDepth + 1];
			moves2 = new int[maxDepth + 1];
		}

		internal string Run()
		{
			int twist = start.Twist, flip = start.Flip, slice = start.Slice;
			for (int len1 = 0; len1 <= maxTotal; len1++)
			{
				if (Phase1(twist, flip, slice, 0, len1, -1) == Stop)
				{
					break;
				}
			}
			if (best != null)
			{
				return best;
			}
			return timedOut ? "Error 8" : "Error 7";
		}

		private static void Append(StringBuilder sb, int move)
		{
			char letter = FaceCube.FaceLetters[move / 3];
			switch (move % 3)
			{
			case 0:
				sb.Append(letter);
				break;
			case 1:
				sb.Append(letter).Append(letter);
				break;
			default:
				sb.Append(letter).Append('!');
				break;
			}
		}

		/// <summary>True when the search must end: wall-clock timeout, or the improvement budget is spent.</summary>
		private bool Expired()
		{
			nodes++;
			if (nodes > nodeLimit)
			{
				return true;
			}
			if ((nodes & 0xFFF) == 0 && best == null && clock.ElapsedMilliseconds > TimeoutMilliseconds)
			{
				timedOut = true;
			}
			return timedOut;
		}

		/// <summary>
		/// Depth-first search for phase-1 sequences of exactly `togo` more moves that end in G1. A
		/// non-empty sequence must end with a quarter turn of R, F, L or B (otherwise a shorter one
		/// reaches the same G1 position and was already tried).
		/// </summary>
		private int Phase1(int twist, int flip, int slice, int depth, int togo, int lastFace)
		{
			if (togo == 0)
			{
				if (twist == 0 && flip == 0 && slice == CubieCube.SliceSolved)
				{
					return Phase2Start(depth, lastFace);
				}
				return NotFound;
			}
			if (Expired())
			{
				return Stop;
			}
			int h = Math.Max(
				KociembaTables.TwistSlicePrune[twist * KociembaTables.NSlice + slice],
				KociembaTables.FlipSlicePrune[flip * KociembaTables.NSlice + slice]);
			if (h > togo || depth + togo > maxTotal)
			{
				return NotFound;
			}
			for (int face = 0; face < 6; face++)
			{
				// Same face twice is never needed; opposite faces commute, so only one order is tried.
				if (face == lastFace || lastFace == face + 3)
				{
					continue;
				}
				for (int power = 0; power < 3; power++)
				{
					if (togo == 1 && (face == 0 || face == 3 || power == 1))
					{
						continue;
					}
					int m = face * 3 + power;
					moves1[depth] = m;
					int r = Phase1(
						KociembaTables.TwistMove[twist * KociembaTables.NMoves + m],
						KociembaTables.FlipMove[flip * KociembaTables.NMoves + m],
						KociembaTables.SliceMove[slice * KociembaTables.NMoves + m],
						depth + 1, togo - 1, face);
					if (r == Stop)
					{
						return Stop;
					}
				}
			}
			return NotFound;
		}

		/// <summary>
		/// Applies the phase-1 moves to the cube and runs phase 2 within the remaining length. A
		/// solution found is kept, and the search goes on for a shorter total until the improvement
		/// budget is spent or nothing shorter can exist.
		/// </summary>
		private int Phase2Start(int len1, int lastFace)
		{
			CubieCube c = start.Clone();
			for (int i = 0; i < len1; i++)
			{
				c.Multiply(CubieCube.Moves[moves1[i]]);
			}
			int cornerPerm = c.CornerPerm, udEdgePerm = c.UDEdgePerm, slicePerm = c.SlicePerm;
			int h = Phase2Bound(cornerPerm, udEdgePerm, slicePerm);
			for (int len2 = h; len1 + len2 <= maxTotal; len2++)
			{
				int r = Phase2(cornerPerm, udEdgePerm, slicePerm, 0, len2, lastFace);
				if (r == Stop)
				{
					return Stop;
				}
				if (r == Found)
				{
					StringBuilder sb = new StringBuilder();
					for (int i = 0; i < len1; i++)
					{
						Append(sb, moves1[i]);
					}
					for (int i = 0; i < len2; i++)
					{
						Append(sb, KociembaTables.Phase2Moves[moves2[i]]);
					}
					best = sb.ToString();
					if (nodeLimit == long.MaxValue)
					{
						nodeLimit = nodes + ImproveNodes;
					}
					maxTotal = len1 + len2 - 1;
					return maxTotal < len1 ? Stop : NotFound;
				}
			}
			return NotFound;
		}

		private static int Phase2Bound(int cornerPerm, int udEdgePerm, int slicePerm)
		{
			return Math.Max(
				KociembaTables.CornerSlicePrune[cornerPerm * KociembaTables.NPerm4 + slicePerm],
				KociembaTables.UDEdgeSlicePrune[udEdgePerm * KociembaTables.NPerm4 + slicePerm]);
		}

		/// <summary>Phase-2 search for a sequence of at most `togo` more G1 moves that solves the cube.</summary>
		private int Phase2(int cornerPerm, int udEdgePerm, int slicePerm, int depth, int togo, int lastFace)
		{
			int h = Phase2Bound(cornerPerm, udEdgePerm, slicePerm);
			if (h == 0)
			{
				// Both distances are 0 only at the solved position.
				return togo == 0 ? Found : NotFound;
			}
			if (h > togo)
			{
				return NotFound;
			}
			if (Expired())
			{
				return Stop;
			}
			for (int i = 0; i < KociembaTables.NMoves2; i++)
			{
				int face = KociembaTables.Phase2Moves[i] / 3;
				if (face == lastFace || lastFace == face + 3)
				{
					continue;
				}
				moves2[depth] = i;
				int r = Phase2(
					KociembaTables.CornerPermMove[cornerPerm * KociembaTables.NMoves2 + i],
					KociembaTables.UDEdgePermMove[udEdgePerm * KociembaTables.NMoves2 + i],
					KociembaTables.SlicePermMove[slicePerm * KociembaTables.NMoves2 + i],
					depth + 1, togo - 1, face);
				if (r != NotFound)
				{
					return r;
				}
			}
			return NotFound;
		}
	}
}
