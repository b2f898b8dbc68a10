using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void TheDemoCubeFliesInAndPlaysThenTheButtonsOpenTheirScreens()
	{
		Launch(frames: 100);
		Assert.Equal(DemoCube.DemoState.Intro, Find<DemoCube>().demoState);
		Assert.Null(GameObject.Find("PlayBtn"));
		Host.Frames(200);
		Assert.NotEqual(DemoCube.DemoState.Intro, Find<DemoCube>().demoState);
		Assert.True(MoveManager.MoveCount > 0);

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
		}
	}
}
