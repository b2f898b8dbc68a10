/*
 * Launches the menu offline and waits out the demo cube's intro. It then checks that three buttons
 * each open their scene, and that each scene's home button brings back the menu with the
 * leaderboard button still hidden.
 */
using System;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void TheDemoCubeFliesInAndPlaysThenTheButtonsOpenTheirScreens()
	{
		// Offline: the leaderboard button that MainMenu hides stays hidden after the intro.
		Environment.SetEnvironmentVariable(GooglePlayGames.PlayGamesPlatform.OfflineVariable, "1");
		// The finally clears the variable even when the visit fails, so it does not stay set for
		// later tests.
		try
		{
			VisitEachScreen();
		}
		finally
		{
			Environment.SetEnvironmentVariable(GooglePlayGames.PlayGamesPlatform.OfflineVariable, null);
		}
	}

	void VisitEachScreen()
	{
		Launch(frames: 100);
		// After 100 frames the intro is still running and the play button is not yet found; 200
		// more frames end it, and the demo has made moves by then.
		Assert.Equal(DemoCube.DemoState.Intro, Find<DemoCube>().demoState);
		Assert.Null(GameObject.Find("PlayBtn"));
		Host.Frames(200);
		Assert.NotEqual(DemoCube.DemoState.Intro, Find<DemoCube>().demoState);
		Assert.True(MoveManager.MoveCount > 0);
		Assert.False(Host.Tap("LeaderboardBtn"));
		// A 3D button destroyed in the scene is told of no later release.
		UnityEngine.Object.Destroy(GameObject.Find("MoreFunBtn"));
		Host.Frames(1);

		// Each row holds the menu button tapped, the scene it must open, and that scene's button
		// that leads home.
		string[][] visits = {
			new[] { "SolverBtn", "SolverSetupScene", "HomeBtn" },
			new[] { "TeacherBtn", "TeacherScene", "HomeBtn" },
			new[] { "PlayBtn", "SkinChooserScene", "HomeButton" }
		};
		foreach (string[] visit in visits)
		{
			Tap(visit[0]);
			Host.Frames(2);
			Assert.Equal(visit[1], Scene);
			Tap(visit[2]);
			Host.Frames(200);
			Assert.Equal("MainMenu", Scene);
			Assert.NotNull(GameObject.Find("PlayBtn"));
			Assert.False(Host.Tap("LeaderboardBtn"));
		}
	}
}
