/*
 * Checks which screen a launch opens. The first launch opens the menu and the second opens
 * MoreFun, whose spotlight icon changes over time and whose exit leads to a working menu. A launch
 * soon after that opens the menu again, while a last-shown time two hours back brings MoreFun
 * back, even with no products listed.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoreFunTests : GameTest
{
	/// <summary>
	/// The name of the sprite now shown in the spotlight image.
	/// </summary>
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
		// The spotlight keeps the first icon for 270 more frames and shows the second 40 frames
		// later.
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
		// Writing a last-shown time two hours back makes the next launch open MoreFun again.
		File.WriteAllText(MoreFunSceneManager.getMoreFunDataFilePath(),
			"{\"MoreFunLastShownDate\":\"" + DateTime.Now.AddHours(-2).ToString(MoreFunSceneManager.DATE_FORMAT) + "\"}");
		// With no other games listed, the screen is still laid out, its header over an empty row.
		TextAsset data = (TextAsset)Resources.Load("MoreFun/MoreFunData", typeof(TextAsset));
		System.Collections.Hashtable noProducts = (System.Collections.Hashtable)AmazonCommon.MiniJSON.jsonDecode(data.text);
		noProducts["prodlist"] = new System.Collections.ArrayList();
		// The data resource is swapped for a copy with an empty product list for this launch only;
		// the finally restores the original even if the launch throws.
		Resources.Register("MoreFun/MoreFunData", new TextAsset(AmazonCommon.MiniJSON.jsonEncode(noProducts)));
		try
		{
			Launch();
		}
		finally
		{
			Resources.Register("MoreFun/MoreFunData", data);
		}
		Assert.Equal("MoreFunScene", Scene);
		Assert.NotNull(GameObject.Find("HeaderText"));
		Assert.Null(GameObject.Find("ExampleGameOneButton"));
	}
}
