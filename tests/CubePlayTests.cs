using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CubePlayTests : GameTest
{
	static Cube Cube
	{
		get { return CubeManager.mainCube; }
	}

	string SavePath(string name = "threeclassic.json")
	{
		return Path.Combine(DataPath, name);
	}

	static string Shown(string textName)
	{
		GameObject go = GameObject.Find(textName);
		return go != null ? go.GetComponent<Text>().text : null;
	}

	/// <summary>Starts a cube as the skin chooser does: the game launched, the settings saved, the cube
	/// scene loaded.</summary>
	void Play(CubeSize size = CubeSize.Three, int inspection = 2)
	{
		Launch();
		CubeManager.Size = size;
		CubeManager.Type = CubeType.Classic;
		CubeManager.Timer = true;
		CubeManager.InspectionTime = inspection;
		CubeManager.SaveSettings();
		Visit();
	}

	static void Visit()
	{
		SceneManager.LoadScene("CubeScene");
		Host.Frames(2);
	}

	/// <summary>Runs the frames until the new cube has shuffled and the inspection is over.</summary>
	static void UntilTimerRuns()
	{
		for (int i = 0; i < 1000 && (Cube.IsShuffling || Cube.IsInspecting); i++)
			Host.Frames(1);
		Assert.False(Cube.IsShuffling || Cube.IsInspecting);
	}

	static Vector2 ScreenPoint(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return new Vector2(p.x, p.y);
	}

	/// <summary>A one-finger drag of 350 pixels that starts on the cube's surface at a point in the cube's
	/// space and follows a direction on the cube, then the frames for the turn to snap.</summary>
	static void DragOnCube(Vector3 point, Vector3 along)
	{
		Transform cube = Cube.transform;
		Vector2 from = ScreenPoint(cube.TransformPoint(point));
		Vector2 to = from + (ScreenPoint(cube.TransformPoint(point + along * 0.1f)) - from).normalized * 350f;
		Host.Drag(from, to);
		Host.Frames(30);
	}

	// The left face (x -0.5) faces the camera; a drag along -z on its top row turns the top layer.
	static readonly Vector3 LeftFaceTopRow = new Vector3(-0.5f, 1f / 3f, 0f);

	static void TwoFingerDrag(Vector2 from, Vector2 to)
	{
		Vector2 gap = new Vector2(80f, 0f);
		Input.SetTouch(0, from);
		Input.SetTouch(1, from + gap);
		Host.Frames(2);
		for (int i = 1; i <= 20; i++)
		{
			Vector2 p = Vector2.Lerp(from, to, i / 20f);
			Input.SetTouch(0, p);
			Input.SetTouch(1, p + gap);
			Host.Frames(1);
		}
		Input.ReleaseTouch(0);
		Input.ReleaseTouch(1);
		Host.Frames(30);
	}

	static Vector3[] CubettePositions()
	{
		return Object.FindObjectsOfType<Cubette>().Where(c => c.name != "CubeCore").OrderBy(c => c.name).Select(c => c.transform.position).ToArray();
	}

	/// <summary>Each position is the one before turned by the angle about the axis, where it lies in the
	/// part that turned, or stays.</summary>
	static void AssertTurned(Vector3[] before, Vector3[] after, float angle, Vector3 axis, System.Func<Vector3, bool> turned)
	{
		Assert.Equal(before.Length, after.Length);
		for (int i = 0; i < before.Length; i++)
		{
			Vector3 expected = turned(before[i]) ? Quaternion.AngleAxis(angle, axis) * before[i] : before[i];
			Assert.True((expected - after[i]).magnitude < 0.001f, "cubette " + i + " at " + after[i] + ", expected " + expected);
		}
	}

	static string Layout()
	{
		return string.Join(",", Cube.serializeIndicies().Cast<object>());
	}

	[Fact]
	public void ANewCubeShufflesThenTheInspectionCountsDownBeforeTheTimerStarts()
	{
		Play(inspection: 3);
		Assert.True(Cube.IsShuffling);
		Assert.Null(Shown("TimerTxt"));
		Host.Frames(150);
		Assert.False(Cube.IsShuffling);
		Assert.Contains(Object.FindObjectsOfType<Cubette>(), c => c.transform.localRotation != Quaternion.identity);
		Assert.Equal("03", Shown("InspectionTimerTxt"));
		Host.Frames(120);
		Assert.Equal("01", Shown("InspectionTimerTxt"));
		Host.Frames(70);
		Assert.Null(Shown("InspectionTimerTxt"));
		Assert.Equal("0:00", Shown("TimerTxt"));
		Assert.Equal("Moves: 0", Shown("MoveCount"));
		Host.Frames(120);
		Assert.Equal("0:02", Shown("TimerTxt"));
		Assert.False(Cube.IsSolved);

		// Reset makes a new cube, which shuffles from the start again.
		Cube.Reset();
		Host.Frames(60);
		Assert.True(Cube.IsShuffling);
	}

	[Fact]
	public void OneFingerOnAFaceTurnsItsSliceAndCountsAMoveTwoFingersTurnTheWholeCube()
	{
		Play(inspection: 3);
		Host.Frames(160);
		// During the inspection a one-finger drag turns the whole cube and counts nothing.
		Vector3[] before = CubettePositions();
		Host.Drag(new Vector2(200f, 300f), new Vector2(550f, 300f));
		Host.Frames(30);
		Assert.True(Cube.IsInspecting);
		AssertTurned(before, CubettePositions(), -90f, Vector3.up, p => true);
		Assert.Equal(0, MoveManager.MoveCount);

		UntilTimerRuns();
		before = CubettePositions();
		DragOnCube(LeftFaceTopRow, Vector3.back);
		AssertTurned(before, CubettePositions(), -90f, Vector3.up, p => p.y > 0.2f);
		Assert.Equal("Moves: 1", Shown("MoveCount"));

		before = CubettePositions();
		TwoFingerDrag(new Vector2(200f, 300f), new Vector2(550f, 300f));
		AssertTurned(before, CubettePositions(), -90f, Vector3.up, p => true);
		Assert.Equal(1, MoveManager.MoveCount);
	}

	[Fact]
	public void DragsOnEachFaceInViewTurnTheSliceUnderTheFingerTheWayItMoves()
	{
		Play();
		UntilTimerRuns();
		Vector3[] before = CubettePositions();
		DragOnCube(new Vector3(0f, 0.5f, -1f / 3f), Vector3.right);
		AssertTurned(before, CubettePositions(), -90f, Vector3.forward, p => p.z < -0.2f);
		before = CubettePositions();
		DragOnCube(new Vector3(1f / 3f, 0f, -0.5f), Vector3.up);
		AssertTurned(before, CubettePositions(), 90f, Vector3.right, p => p.x > 0.2f);

		// A double tap flips the view to the bottom face.
		for (int i = 0; i < 2; i++)
		{
			Input.SetTouch(0, new Vector2(360f, 200f));
			Host.Frames(2);
			Input.ReleaseTouch(0);
			Host.Frames(2);
		}
		Host.Frames(20);
		Assert.True(Camera.main.transform.position.y < -1f);
		before = CubettePositions();
		DragOnCube(new Vector3(0f, -0.5f, -1f / 3f), Vector3.right);
		AssertTurned(before, CubettePositions(), 90f, Vector3.forward, p => p.z < -0.2f);
		Assert.Equal(3, MoveManager.MoveCount);
	}

	[Fact]
	public void UndoAndRedoTurnTheLastSliceBackAndForth()
	{
		Play();
		UntilTimerRuns();
		Assert.False(Host.Tap("UndoBtn"));
		string start = Layout();
		DragOnCube(LeftFaceTopRow, Vector3.back);
		string turned = Layout();
		Assert.NotEqual(start, turned);

		Tap("UndoBtn");
		Host.Frames(20);
		Assert.Equal(start, Layout());
		Assert.Equal("Moves: 0", Shown("MoveCount"));
		Tap("RedoBtn");
		Host.Frames(20);
		Assert.Equal(turned, Layout());
		Assert.Equal("Moves: 1", Shown("MoveCount"));
		Assert.False(Host.Tap("RedoBtn"));
	}

	[Fact]
	public void PauseStopsTheTimerAndTheCubeUntilTheScreenIsTapped()
	{
		Play();
		UntilTimerRuns();
		Host.Frames(90);
		Tap("PauseBtn");
		Assert.Equal("Paused", Shown("PauseTxt"));
		string time = Shown("TimerTxt");
		Host.Frames(180);
		Assert.Equal(time, Shown("TimerTxt"));
		Assert.False(Host.Tap("HomeBtn"));

		Input.SetTouch(0, new Vector2(360f, 200f));
		Host.Frames(2);
		Input.ReleaseTouch(0);
		Host.Frames(2);
		Assert.Null(Shown("PauseTxt"));
		Host.Frames(120);
		Assert.NotEqual(time, Shown("TimerTxt"));

		// Sent to the background, the game saves the cube and comes back paused.
		DragOnCube(LeftFaceTopRow, Vector3.back);
		Engine.Pause(true);
		Engine.Pause(false);
		Host.Frames(1);
		Assert.Equal("Paused", Shown("PauseTxt"));
		Assert.Contains("\"Moves\":\"1\"", File.ReadAllText(SavePath()));
	}

	[Fact]
	public void SolvingTheCubeShowsTheWinViewAndDeletesItsSave()
	{
		// The menu's demo cube is solved at launch: its state saved as the 3x3 classic cube.
		Launch();
		CubeManager.SaveCube();
		Visit();
		Assert.False(Cube.IsShuffling || Cube.IsInspecting);
		Cube.Rotate(new MoveData { axis = Axis.Y, sliceIndex = 0, inverse = false });
		Host.Frames(10);
		Assert.False(Cube.IsSolved);
		Host.Frames(60);

		DragOnCube(LeftFaceTopRow, Vector3.back);
		Assert.True(Cube.IsSolved);
		Assert.NotNull(GameObject.Find("WinFG"));
		Assert.NotNull(GameObject.Find("WinBG"));
		Assert.Null(GameObject.Find("HomeBtn"));
		Assert.False(File.Exists(SavePath()));
		string time = Shown("TimerTxt");
		Host.Frames(120);
		Assert.Equal(time, Shown("TimerTxt"));
		// Reset after the win makes a new, unsolved cube.
		Cube.Reset();
		Host.Frames(1);
		Assert.False(Cube.IsSolved);

		// Signed in, the first tap opens the leaderboard, the next goes home.
		Tap("WinFG");
		Assert.Equal("CubeScene", Scene);
		Tap("WinFG");
		Host.Frames(1);
		Assert.Equal("MainMenu", Scene);

		// The menu's leaderboard button shows the board that the score went to.
		Host.Frames(200);
		StringWriter log = new StringWriter();
		TextWriter output = System.Console.Out;
		System.Console.SetOut(log);
		Tap("LeaderboardBtn");
		System.Console.SetOut(output);
		Assert.Matches("ShowLeaderboardUI \"LEADERBOARD_ID_3X3\" \\(\\d+\\)", log.ToString());
	}

	[Fact]
	public void HomeSavesThePlayedCubeAndTheNextVisitResumesIt()
	{
		// A cube still shuffling is dropped: the next visit starts a new one. The inspection is the default.
		Play(inspection: 10);
		Host.Frames(30);
		Tap("HomeBtn");
		Host.Frames(1);
		Assert.Equal("MainMenu", Scene);
		Assert.False(File.Exists(SavePath()));

		Visit();
		Assert.True(Cube.IsShuffling);
		UntilTimerRuns();
		DragOnCube(LeftFaceTopRow, Vector3.back);
		Host.Frames(100);
		string layout = Layout();
		string time = Shown("TimerTxt");
		Tap("HomeBtn");
		Host.Frames(1);
		Assert.Equal("MainMenu", Scene);
		Assert.True(File.Exists(SavePath()));

		Visit();
		Assert.False(Cube.IsShuffling || Cube.IsInspecting);
		Assert.Equal(layout, Layout());
		Assert.Equal(time, Shown("TimerTxt"));
		Assert.Equal("Moves: 1", Shown("MoveCount"));

		// The resumed cube's further turns are saved by Home and when the game is sent to the background.
		DragOnCube(LeftFaceTopRow, Vector3.back);
		Tap("HomeBtn");
		Host.Frames(1);
		Assert.Contains("\"Moves\":\"2\"", File.ReadAllText(SavePath()));
		Visit();
		DragOnCube(LeftFaceTopRow, Vector3.back);
		Engine.Pause(true);
		Assert.Contains("\"Moves\":\"3\"", File.ReadAllText(SavePath()));
	}

	[Fact]
	public void SettingsAreSavedAndReadBackOnTheNextLaunch()
	{
		Launch();
		CubeManager.Timer = false;
		CubeManager.InspectionTime = 5;
		CubeManager.Size = CubeSize.Four;
		CubeManager.Type = CubeType.Neon;
		CubeManager.SaveSettings();

		Launch();
		Assert.False(CubeManager.Timer);
		Assert.Equal(5, CubeManager.InspectionTime);
		Assert.Equal(CubeSize.Four, CubeManager.Size);
		Assert.Equal(CubeType.Neon, CubeManager.Type);

		// Free play on the 4x4 Neon: no inspection, no timer.
		Visit();
		Assert.Equal(4, Cube.size);
		Assert.Equal(CubeType.Neon, Cube.type);
		Host.Frames(300);
		Assert.False(Cube.IsShuffling || Cube.IsInspecting);
		Assert.Null(Shown("TimerTxt"));
		Assert.Null(Shown("InspectionTimerTxt"));
	}

	/// <summary>A cube saved by the game, in the form the old versions wrote it.</summary>
	Hashtable OldCube(CubeSize size, string prefix, string time, string moves)
	{
		Play(size);
		UntilTimerRuns();
		Tap("HomeBtn");
		Host.Frames(1);
		string path = SavePath(size.ToString().ToLower() + "classic.json");
		Hashtable saved = (Hashtable)AmazonCommon.MiniJSON.jsonDecode(File.ReadAllText(path));
		File.Delete(path);
		Hashtable old = new Hashtable();
		old[prefix + "TimerEnabled"] = "true";
		old[prefix + "Time"] = time;
		old[prefix + "Moves"] = moves;
		old[prefix + "Cubettes"] = saved["Cubettes"];
		old[prefix + "Indicies"] = saved["Indicies"];
		return old;
	}

	[Fact]
	public void OldVersionSavesAreImportedOnTheFirstLaunchAfterTheUpdate()
	{
		// Version 2.0: the settings (the default 10 s) and one 3x3 cube; version 2.1: a cube per size and the settings.
		Hashtable cube = OldCube(CubeSize.Three, "", "65.5", "7");
		Hashtable cubeState = new Hashtable { { "timerEnabled", "true" }, { "time", cube["Time"] }, { "moves", cube["Moves"] },
			{ "cubetts", cube["Cubettes"] }, { "indicies", cube["Indicies"] } };
		Hashtable gameState = OldCube(CubeSize.Two, "2x2", "42", "12");
		foreach (string size in new[] { "3x3", "4x4", "5x5" })
			gameState[size + "Cubettes"] = "0";
		gameState["TimerEnabled"] = "false";
		gameState["InspectionTime"] = "12";
		gameState["TitleSize"] = "2x2";
		File.Delete(SavePath("settings.json"));
		File.WriteAllText(SavePath("Renmeto_Cube_Settings.txt"), "{\"TimerEnabled\":\"1\",\"InspectionTime\":\"10\"}");
		File.WriteAllText(SavePath("cubeState.json"), AmazonCommon.MiniJSON.jsonEncode(cubeState));
		File.WriteAllText(SavePath("gameState.json"), AmazonCommon.MiniJSON.jsonEncode(gameState));

		Launch(frames: 10);
		Assert.DoesNotContain(new[] { "Renmeto_Cube_Settings.txt", "cubeState.json", "gameState.json" }, f => File.Exists(SavePath(f)));
		Assert.False(CubeManager.Timer);
		Assert.Equal(12, CubeManager.InspectionTime);
		Assert.Equal(CubeSize.Two, CubeManager.Size);
		Assert.Equal("12            0:42", CubeManager.GetCubeTimeAndMoves(CubeSize.Two, CubeType.Classic));
		Assert.Equal("7            1:05", CubeManager.GetCubeTimeAndMoves(CubeSize.Three, CubeType.Classic));

		Visit();
		Assert.Equal(3, Cube.size);
		Assert.Equal("Moves: 7", Shown("MoveCount"));
		Assert.Equal("1:05", Shown("TimerTxt"));
	}

	[Fact]
	public void AnAdPausesTheGameAndItsTimerWhileItShows()
	{
		Play();
		UntilTimerRuns();
		GameGUI gui = Find<GameGUI>();
		bool shown = false, paused = false, locked = false;
		float timeBefore = 0f, timeAfter = 0f;
		System.Action<Tapdaq.TDAdEvent> whileShowing = e =>
		{
			shown = true;
			paused = gui.IsPaused;
			locked = Cube.IsInputLocked;
			// The ad stays on screen for two seconds while the game runs on beneath it.
			timeBefore = Cube.TimePassed;
			Host.Frames(120);
			timeAfter = Cube.TimePassed;
		};
		Tapdaq.TDCallbacks.AdDidDisplay += whileShowing;
		try
		{
			for (int i = 0; i < 2000 && !shown; i++)
				Host.Frames(1);
		}
		finally
		{
			Tapdaq.TDCallbacks.AdDidDisplay -= whileShowing;
		}
		Assert.True(shown && paused && locked);
		Assert.InRange(timeBefore, 29.9f, 30.1f);
		Assert.Equal(timeBefore, timeAfter, 2);
		Assert.False(gui.IsPaused);
		Host.Frames(60);
		Assert.Equal("0:31", Shown("TimerTxt"));
	}
}
