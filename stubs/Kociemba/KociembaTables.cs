// Stand-in for the kociemba two-phase cube solver library used by the original game (move and pruning tables), written for this project.
using System;
using System.Threading.Tasks;

/// <summary>
/// Coordinate move tables and pruning tables of the two-phase algorithm, built once on first use.
/// Phase 1 (all 18 moves): twist (2187), flip (2048), slice position (495); pruning twist x slice
/// and flip x slice. Phase 2 (the 10 moves of G1 = &lt;U, D, R2, L2, F2, B2&gt;): corner permutation
/// (40320), U/D-edge permutation (40320), slice-edge permutation (24); pruning cornerPerm x slicePerm
/// and udEdgePerm x slicePerm. Pruning entries are exact distances to the goal of each sub-problem.
/// </summary>
internal static class KociembaTables
{
	internal const int NTwist = 2187, NFlip = 2048, NSlice = 495, NPerm8 = 40320, NPerm4 = 24;
	internal const int NMoves = 18, NMoves2 = 10;

	/// <summary>The phase-2 moves as indices into the 18 moves: U, U2, U', D, D2, D', R2, L2, F2, B2.</summary>
	internal static readonly int[] Phase2Moves = { 0, 1, 2, 9, 10, 11, 4, 13, 7, 16 };

	internal static int[] TwistMove, FlipMove, SliceMove;
	internal static int[] CornerPermMove, UDEdgePermMove, SlicePermMove;
	internal static byte[] TwistSlicePrune, FlipSlicePrune, CornerSlicePrune, UDEdgeSlicePrune;

	private static readonly object initLock = new object();
	private static volatile bool ready;

	internal static void Init()
	{
		if (ready)
		{
			return;
		}
		lock (initLock)
		{
			if (ready)
			{
				return;
			}
			Build();
			ready = true;
		}
	}

	private static void Build()
	{
		CubieCube[] moves = CubieCube.Moves;
		CubieCube c = new CubieCube();

		TwistMove = new int[NTwist * NMoves];
		for (int i = 0; i < NTwist; i++)
		{
			for (int m = 0; m < NMoves; m++)
			{
				c.Twist = i;
				c.CornerMultiply(moves[m]);
				TwistMove[i * NMoves + m] = c.Twist;
			}
		}

		FlipMove = new int[NFlip * NMoves];
		for (int i = 0; i < NFlip; i++)
		{
			for (int m = 0; m < NMoves; m++)
			{
				c.Flip = i;
				c.EdgeMultiply(moves[m]);
				FlipMove[i * NMoves + m] = c.Flip;
			}
		}

		SliceMove = new int[NSlice * NMoves];
		for (int i = 0; i < NSlice; i++)
		{
			for (int m = 0; m < NMoves; m++)
			{
				c.Slice = i;
				c.EdgeMultiply(moves[m]);
				SliceMove[i * NMoves + m] = c.Slice;
			}
		}

		CornerPermMove = new int[NPerm8 * NMoves2];
		UDEdgePermMove = new int[NPerm8 * NMoves2];
		int[] perm = new int[8], moved = new int[8];
		for (int i = 0; i < NPerm8; i++)
		{
			CubieCube.Unrank(i, perm, 0, 8);
			for (int m = 0; m < NMoves2; m++)
			{
				CubieCube mv = moves[Phase2Moves[m]];
				// Phase-2 moves keep corners among corners and U/D-layer edges in positions 0..7.
				for (int k = 0; k < 8; k++)
				{
					moved[k] = perm[mv.cp[k]];
				}
				CornerPermMove[i * NMoves2 + m] = CubieCube.Rank(moved, 0, 8);
				for (int k = 0; k < 8; k++)
				{
					moved[k] = perm[mv.ep[k]];
				}
				UDEdgePermMove[i * NMoves2 + m] = CubieCube.Rank(moved, 0, 8);
			}
		}

		CubieCube c2 = new CubieCube();
		SlicePermMove = new int[NPerm4 * NMoves2];
		for (int i = 0; i < NPerm4; i++)
		{
			for (int m = 0; m < NMoves2; m++)
			{
				c2.SlicePerm = i;
				c2.UDEdgePerm = 0;
				c2.EdgeMultiply(moves[Phase2Moves[m]]);
				SlicePermMove[i * NMoves2 + m] = c2.SlicePerm;
			}
		}

		// The four pruning tables are independent, so they are filled in parallel.
		Parallel.Invoke(
			() => TwistSlicePrune = BuildPrune(NTwist, NSlice, CubieCube.SliceSolved, TwistMove, SliceMove, NMoves),
			() => FlipSlicePrune = BuildPrune(NFlip, NSlice, CubieCube.SliceSolved, FlipMove, SliceMove, NMoves),
			() => CornerSlicePrune = BuildPrune(NPerm8, NPerm4, 0, CornerPermMove, SlicePermMove, NMoves2),
			() => UDEdgeSlicePrune = BuildPrune(NPerm8, NPerm4, 0, UDEdgePermMove, SlicePermMove, NMoves2));
	}

	/// <summary>
	/// Breadth-first distances over the product coordinate a * nB + b, goal (0, goalB), using the
	/// given move tables (nMoves columns each).
	/// </summary>
	private static byte[] BuildPrune(int nA, int nB, int goalB, int[] moveA, int[] moveB, int nMoves)
	{
		int size = nA * nB;
		byte[] dist = new byte[size];
		dist.AsSpan().Fill(255);
		int[] queue = new int[size];
		int head = 0, tail = 0;
		dist[goalB] = 0;
		queue[tail++] = goalB;
		while (head < tail)
		{
			int idx = queue[head++];
			int a = idx / nB, b = idx % nB;
			byte next = (byte)(dist[idx] + 1);
			int rowA = a * nMoves, rowB = b * nMoves;
			for (int m = 0; m < nMoves; m++)
			{
				int n = moveA[rowA + m] * nB + moveB[rowB + m];
				if (dist[n] == 255)
				{
					dist[n] = next;
					queue[tail++] = n;
				}
			}
		}
		return dist;
	}
}
