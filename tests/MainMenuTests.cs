using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void PlayOpensTheSkinChooserAfterTheIntro()
	{
		Launch(frames: 200);
		Assert.Equal("MainMenu", Scene);
		Tap("PlayBtn");
		Host.Frames(2);
		Assert.Equal("SkinChooserScene", Scene);
	}
}
