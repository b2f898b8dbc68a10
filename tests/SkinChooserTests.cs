/*
 * Drives the skin chooser scene with taps and drags, then checks the settings.json file it writes,
 * the message boxes it raises and the saved-cube files it reads or deletes. Open seeds the
 * returning player's settings only when the file is missing, so values changed earlier in the same
 * test survive a second Open. Setting decodes the file again on each call, and Message flattens
 * the visible box into one string. Tests that need a saved cube write it before Open, so the
 * button label already shows it when the scene loads.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A returning player (the settings file exists) on the skin chooser: 3x3, Classic, timer on, 10 s.
public class SkinChooserTests : GameTest
{
	void Open()
	{
		if (!File.Exists(Path.Combine(DataPath, "settings.json")))
			File.WriteAllText(Path.Combine(DataPath, "settings.json"),
				"{\"Timer\":\"true\",\"InspectionTime\":\"10\",\"TitleSize\":\"three\",\"TitleType\":\"classic\"}");
		Launch("SkinChooserScene");
		Assert.Equal("SkinChooserScene", Scene);
	}

	string Setting(string key)
	{
		// Every value is stored as a JSON string, for example "Timer":"true", so Setting returns
		// "true" or "10" and not a bool or a number.
		Hashtable settings = (Hashtable)AmazonCommon.MiniJSON.jsonDecode(File.ReadAllText(Path.Combine(DataPath, "settings.json")));
		return settings[key].ToString();
	}

	// A 3x3 Classic cube saved 12 moves and 2:05 into the game.
	void SaveClassicCube()
	{
		File.WriteAllText(Path.Combine(DataPath, "threeclassic.json"), "{\"TimerEnabled\":\"true\",\"TimePassed\":\"125.7\",\"Moves\":\"12\"}");
	}

	static string Message()
	{
		MessageBox box = MessageBoxQueue.Instance.CurrentMessageBox;
		// Returns null when no box exists or it is hidden, which the tests use to mean the box was
		// dismissed; otherwise it returns "Title: Text".
		return box != null && box.IsVisible ? box.MessageInfo.Title + ": " + box.MessageInfo.Text : null;
	}

	[Fact]
	public void ASizeButtonSelectsAndSavesItsSize()
	{
		Open();
		Tap("Size4Button");
		Assert.Equal("four", Setting("TitleSize"));
		// The chosen size shows at full alpha and the other sizes at 0.5.
		Assert.Equal(1f, GameObject.Find("Size4Button").GetComponent<Image>().color.a);
		Assert.Equal(0.5f, GameObject.Find("Size3Button").GetComponent<Image>().color.a);
		Tap("ClassicSkinButton");
		// The new size carries into the skin prompt, which names 4x4 and not the seeded 3x3.
		Assert.Contains("4x4 Classic Cube", Message());
	}

	[Fact]
	public void TimerAndInspectionTimeAreSavedAndReadBack()
	{
		Open();
		Assert.Equal("Inspection Time: 10s", Find<SkinChooserMenu>().InspectionTimeText.text);
		// The handle of 0..15 s at 10 s, dragged to the left.
		Host.Drag(new Vector2(585f, 1092f), new Vector2(470f, 1092f));
		Assert.Equal("Inspection Time: 5s", Find<SkinChooserMenu>().InspectionTimeText.text);
		Tap("TimerToggle");
		Assert.Equal("false", Setting("Timer"));
		Assert.Equal("5", Setting("InspectionTime"));
		Assert.Null(GameObject.Find("TimerSlider"));
		Assert.NotNull(GameObject.Find("FreePlayText"));

		Open();
		Assert.False(CubeManager.Timer);
		Assert.Equal(5, CubeManager.InspectionTime);
		Assert.False(Find<Toggle>().isOn);
		Assert.Null(GameObject.Find("TimerSlider"));
		Assert.Equal("Free Play", Find<SkinChooserMenu>().InspectionTimeText.text);
		Tap("TimerToggle");
		Assert.Equal("Inspection Time: 5s", Find<SkinChooserMenu>().InspectionTimeText.text);
		Assert.Equal("true", Setting("Timer"));
	}

	[Fact]
	public void ASkinWithoutSaveOffersANewCube()
	{
		Open();
		Tap("PictureSkinButton");
		Assert.Equal("New Cube: Would you like to start a new\n3x3 Picture Cube?", Message());
		Tap("No");
		Assert.Null(Message());
		// Declined with no photo: the Picture skin is not kept.
		Assert.Equal("classic", Setting("TitleType"));
		Tap("PictureSkinButton");
		Tap("Yes");
		Assert.Equal("PictureCubeScene", Scene);
		Assert.Equal("picture", Setting("TitleType"));
	}

	[Fact]
	public void ASavedCubeOffersToLoadItForItsSizeAndSkin()
	{
		SaveClassicCube();
		Open();
		// Shows moves, then time: 125.7 s is 2 min 5 s, so it reads 2:05 and the fraction is
		// dropped.
		Assert.Equal("12            2:05", GameObject.Find("ClassicSkinButton").GetComponentInChildren<Text>().text);
		Tap("Size2Button");
		// A save belongs to one size and skin, as its file name threeclassic shows, so 2x2 Classic
		// finds none and offers a new cube.
		Tap("ClassicSkinButton");
		Assert.StartsWith("New Cube", Message());
		Tap("No");
		Tap("Size3Button");
		Tap("ClassicSkinButton");
		Assert.Equal("Load Cube: 3x3 Classic Cube:\nMoves: 12\nTime: 2:05", Message());
		Tap("No");
		Assert.Null(Message());
		Tap("ClassicSkinButton");
		Tap("Yes");
		Assert.Equal("CubeScene", Scene);
		Assert.Equal("three", Setting("TitleSize"));
	}

	[Fact]
	public void ResetDeletesTheSavedCubeOnlyOnceConfirmed()
	{
		SaveClassicCube();
		Open();
		Tap("ClassicSkinButton");
		Tap("Reset");
		Assert.StartsWith("Reset Cube: Are you sure you want to reset the\n3x3 Classic Cube?", Message());
		Tap("No");
		Assert.True(File.Exists(Path.Combine(DataPath, "threeclassic.json")));
		Tap("ClassicSkinButton");
		Tap("Reset");
		Tap("Yes");
		Assert.False(File.Exists(Path.Combine(DataPath, "threeclassic.json")));
		Assert.Null(Message());
		Assert.Equal("", GameObject.Find("ClassicSkinButton").GetComponentInChildren<Text>().text);
		Tap("ClassicSkinButton");
		Assert.StartsWith("New Cube", Message());
	}

	[Fact]
	public void ALockedSkinStaysLockedWhenThePurchaseFails()
	{
		Open();
		Assert.NotNull(GameObject.Find("WoodLock"));
		Assert.Null(GameObject.Find("ClassicLock"));
		Tap("WoodSkinButton");
		Assert.Equal("Purchase Failed: Failed to purchase wood_skin.", Message());
		Tap("Okay");
		Assert.Null(Message());
		Assert.NotNull(GameObject.Find("WoodLock"));
		Assert.False(Find<SkinChooserMenu>().InputBlockOverlay.gameObject.activeSelf);
		Assert.Equal("classic", Setting("TitleType"));

		// The connection is cut for this single tap and restored at once, so later steps run
		// online.
		Application.internetOff = true;
		Tap("FruitSkinButton");
		Application.internetOff = false;
		Assert.StartsWith("No Internet Connection", Message());
		Assert.Equal("SkinChooserScene", Scene);
	}

	[Fact]
	public void RestoringTransactionsRestoresNothing()
	{
		Open();
		Tap("RestoreTransactionsButton");
		Assert.Equal("Restore Transactions: Would you like to restore your in-app purchases?", Message());
		Tap("Yes");
		Assert.Equal("Transactions Restored: Transactions restored successfully!", Message());
		Tap("Okay");
		Assert.Null(Message());
		Assert.NotNull(GameObject.Find("WoodLock"));
	}

	[Fact]
	public void HomeSavesTheChoicesAndReturnsToTheMainMenu()
	{
		// A corrupt save fails the size button's handler: that is logged and the game goes on.
		File.WriteAllText(Path.Combine(DataPath, "twoclassic.json"), "{");
		Open();
		Tap("Size2Button");
		Assert.IsType<System.NullReferenceException>(Assert.Single(Engine.Exceptions));
		Engine.Exceptions.Clear();
		// The slider follows the finger past its right end.
		Host.Drag(new Vector2(585f, 1092f), new Vector2(720f, 1092f));
		Tap("HomeButton");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal("two", Setting("TitleSize"));
		Assert.Equal("15", Setting("InspectionTime"));
	}
}
