using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoreFunTests : GameTest
{
	static string Spotlight
	{
		get { return GameObject.Find("SpotlightButtonImage").GetComponent<Image>().sprite.name; }
	}

	[Fact]
	public void LaterLaunchesOpenOnMoreFunWhoseExitLeadsToAWorkingMenu()
	{
		Launch(frames: 200);
		Assert.Equal("MainMenu", Scene);

		Launch();
		Assert.Equal("MoreFunScene", Scene);
		Assert.NotNull(GameObject.Find("ExampleGameOneButton").GetComponent<Button>());
		Assert.Equal("Example Game Two", GameObject.Find("ExampleGameTwoText").GetComponent<Text>().text);
		Assert.Equal("Features/featureone_icon", Spotlight);
		Host.Frames(270);
		Assert.Equal("Features/featureone_icon", Spotlight);
		Host.Frames(40);
		Assert.Equal("Features/featuretwo_icon", Spotlight);

		Tap("ExitButton");
		Host.Frames(200);
		Assert.Equal("MainMenu", Scene);
		Tap("PlayBtn");
		Host.Frames(2);
		Assert.Equal("SkinChooserScene", Scene);

		// Within the hour a launch opens a working menu; two hours on, MoreFun again.
		Launch(frames: 200);
		Assert.Equal("MainMenu", Scene);
		Tap("PlayBtn");
		Host.Frames(2);
		Assert.Equal("SkinChooserScene", Scene);
		File.WriteAllText(MoreFunSceneManager.getMoreFunDataFilePath(),
			"{\"MoreFunLastShownDate\":\"" + DateTime.Now.AddHours(-2).ToString(MoreFunSceneManager.DATE_FORMAT) + "\"}");
		Launch();
		Assert.Equal("MoreFunScene", Scene);
	}
}
