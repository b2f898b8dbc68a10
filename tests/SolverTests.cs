using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SolverTests : GameTest
{
	// Layout blocks and the default colour of each block, in the facelet order U R F D L B.
	static readonly int[] Block = { 0, 27, 18, 45, 9, 36 };
	static readonly int[] FaceColor = { 0, 5, 2, 1, 4, 3 };

	void OpenSetup()
	{
		Launch();
		SceneManager.LoadScene("SolverSetupScene");
		Host.Frames(3);
	}

	// Enters the stickers of a cube scrambled by the given turns, tapping each through the colours.
	void Enter(string scramble)
	{
		int[] facelets = Facelets.Scrambled(scramble);
		for (int face = 0; face < 6; face++)
			for (int k = 0; k < 9; k++)
				for (int taps = (FaceColor[facelets[face * 9 + k]] - FaceColor[face] + 6) % 6; taps > 0; taps--)
					Tap("Sticker" + (Block[face] + k));
	}

	[Fact]
	public void ScrambledCubeIsSolvedStepByStep()
	{
		OpenSetup();
		// Loading the layout leaves the timer setting as it was.
		Assert.True(CubeManager.Timer);
		Enter("R U F' L2 D B' R2 U' F L D2 B R' U2 F2 L' D' B2 R U");
		Tap("SolveBtn");
		Host.Frames(5);
		Assert.Equal("SolverScene", Scene);
		SolveCube cube = Find<SolveCube>();
		Assert.NotNull(cube.StepText.text);
		string first = cube.StepText.text;
		Tap("NextBtn");
		Host.Frames(45);
		Tap("LastBtn");
		Host.Frames(45);
		Assert.Equal(first, cube.StepText.text);
		// A half turn ("BB") is shown as two steps.
		string solution = GameObject.Find("_FaceData").GetComponent<VerifyAndSolve>().Solve();
		Assert.InRange(System.Text.RegularExpressions.Regex.Matches(solution, @"([URFDLB])(\1|!)?").Count, 1, 24);
		int steps = int.Parse(first.Split(' ').Last());
		for (int i = 0; i < steps; i++)
		{
			Tap("NextBtn");
			Host.Frames(45);
		}
		Assert.True(cube.AtMax());
		Assert.True(EverySideOneColour(cube));

		Tap("BackBtn");
		Host.Frames(3);
		Assert.Equal("SolverSetupScene", Scene);
		Tap("SolveBtn");
		Host.Frames(3);
		Assert.Equal("SolverScene", Scene);
	}

	[Fact]
	public void WrongLayoutsNameTheirFault()
	{
		OpenSetup();
		string[] expected = {
			"The cube is already solved.",
			"Each colour must be on exactly nine stickers.",
			"One corner piece is twisted.",
			"One edge piece is flipped.",
			"Two pieces are swapped."
		};
		// Solved; one sticker recoloured; corner URF twisted; edge UF flipped; edges UF and UR swapped.
		// Each pair is a sticker and how many taps it gets.
		int[][] changes = {
			new int[0],
			new[] { 0, 1 },
			new[] { 8, 2, 27, 1, 20, 3 },
			new[] { 7, 2, 19, 4 },
			new[] { 19, 3, 28, 3 }
		};
		for (int c = 0; c < changes.Length; c++)
		{
			Tap("ResetBtn");
			for (int i = 0; i < changes[c].Length; i += 2)
				for (int taps = 0; taps < changes[c][i + 1]; taps++)
					Tap("Sticker" + changes[c][i]);
			Tap("SolveBtn");
			Host.Frames(2);
			Assert.Equal(expected[c], MessageBoxQueue.Instance.CurrentMessageBox.MessageInfo.Text);
			Tap("Okay");
			Host.Frames(2);
		}
		Assert.Equal("SolverSetupScene", Scene);
	}

	// Every sticker that the layout colours (all but the centres, which keep the cubette's own
	// colours) shows the same colour cell on each side of the cube, seen square on.
	static bool EverySideOneColour(Cube cube)
	{
		cube.transform.rotation = Quaternion.identity;
		var sides = new Dictionary<CubeFace, Vector3> {
			{ CubeFace.Right, Vector3.left }, { CubeFace.Left, Vector3.right }, { CubeFace.Top, Vector3.up },
			{ CubeFace.Bottom, Vector3.down }, { CubeFace.Front, Vector3.forward }, { CubeFace.Back, Vector3.back } };
		Cubette[] cubettes = cube.GetComponentsInChildren<Cubette>()
			.Where(c => c.name.StartsWith("Cubette") && c.transform.localPosition.sqrMagnitude > 0.2f).ToArray();
		foreach (var side in sides)
		{
			var colours = cubettes.Where(c => Vector3.Dot(c.transform.localPosition, side.Value) > 0.2f)
				.Select(c => c.GetComponent<MeshFilter>().mesh.uv[(int)c.GetFaceOnSide(side.Key) * 4]).Distinct().ToList();
			if (colours.Count != 1)
				return false;
		}
		return true;
	}
}

// A sticker model of the cube, to know the colours a scrambled cube shows: facelets U R F D L B,
// each read row by row as the solver reads them; a clockwise turn rotates its layer by -90 degrees
// about the face's outward normal.
static class Facelets
{
	static readonly int[][] Normals = { new[] { 0, 1, 0 }, new[] { 1, 0, 0 }, new[] { 0, 0, 1 }, new[] { 0, -1, 0 }, new[] { -1, 0, 0 }, new[] { 0, 0, -1 } };
	const string Faces = "URFDLB";

	static int[] Position(int face, int row, int col)
	{
		int a = col - 1, b = 1 - row;
		switch (face)
		{
		case 0: return new[] { 2 * a, 3, -2 * b };
		case 1: return new[] { 3, 2 * b, -2 * a };
		case 2: return new[] { 2 * a, 2 * b, 3 };
		case 3: return new[] { 2 * a, -3, 2 * b };
		case 4: return new[] { -3, 2 * b, 2 * a };
		default: return new[] { -2 * a, 2 * b, -3 };
		}
	}

	public static int[] Scrambled(string turns)
	{
		List<int[]> positions = new List<int[]>();
		for (int i = 0; i < 54; i++)
			positions.Add(Position(i / 9, i % 9 / 3, i % 3));
		int[] colours = Enumerable.Range(0, 54).Select(i => i / 9).ToArray();
		foreach (string turn in turns.Split(' '))
		{
			int[] n = Normals[Faces.IndexOf(turn[0])];
			int quarterTurns = turn.EndsWith("2") ? 2 : turn.EndsWith("'") ? 3 : 1;
			for (int q = 0; q < quarterTurns; q++)
			{
				int[] next = (int[])colours.Clone();
				for (int i = 0; i < 54; i++)
				{
					int[] p = positions[i];
					if (p[0] * n[0] + p[1] * n[1] + p[2] * n[2] < 2)
						continue;
					// -90 degrees about n: (n.p)n - n x p
					int d = p[0] * n[0] + p[1] * n[1] + p[2] * n[2];
					int[] r = {
						d * n[0] - (n[1] * p[2] - n[2] * p[1]),
						d * n[1] - (n[2] * p[0] - n[0] * p[2]),
						d * n[2] - (n[0] * p[1] - n[1] * p[0]) };
					next[positions.FindIndex(x => x.SequenceEqual(r))] = colours[i];
				}
				colours = next;
			}
		}
		return colours;
	}
}
