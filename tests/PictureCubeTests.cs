using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PictureCubeTests : GameTest
{
	string PicturePath
	{
		get { return Path.Combine(DataPath, "picture.jpg"); }
	}

	// The first launch imports the old saves and returns to the menu; the editor is then opened.
	void OpenPictureCube()
	{
		Launch();
		SceneManager.LoadScene("PictureCubeScene");
		Host.Frames(5);
		Assert.Equal("PictureCubeScene", Scene);
	}

	// What the gallery hands back: a file the test writes, named by the stand-in's setting.
	string GalleryImage(string name, Color color)
	{
		Texture2D image = new Texture2D(300, 200);
		Color[] pixels = new Color[300 * 200];
		for (int i = 0; i < pixels.Length; i++)
			pixels[i] = color;
		image.SetPixels(pixels);
		image.Apply();
		string path = Path.Combine(DataPath, name);
		File.WriteAllBytes(path, name.EndsWith(".png") ? image.EncodeToPNG() : image.EncodeToJPG());
		Environment.SetEnvironmentVariable(NativeToolkit.ImageVariable, path);
		return path;
	}

	static void AssertColor(Color expected, Color actual)
	{
		Assert.True(Mathf.Abs(expected.r - actual.r) < 0.05f && Mathf.Abs(expected.g - actual.g) < 0.05f && Mathf.Abs(expected.b - actual.b) < 0.05f,
			"expected " + expected + ", got " + actual);
	}

	[Fact]
	public void AGalleryPictureIsSavedAndShownOnTheNextVisit()
	{
		Color purple = new Color(0.6f, 0.2f, 0.8f);
		try
		{
			OpenPictureCube();
			GalleryImage("photo.png", purple);
			Tap("Picture1");
			Tap("Gallery");
			Host.Frames(30);
			AssertColor(purple, Find<PictureCube>().Picture1.sprite.texture.GetPixel(128, 128));
			Texture2D saved = new Texture2D(2, 2);
			saved.LoadImage(File.ReadAllBytes(PicturePath));
			AssertColor(purple, saved.GetPixel(128, 128));
		}
		finally
		{
			Environment.SetEnvironmentVariable(NativeToolkit.ImageVariable, null);
		}

		Launch("PictureCubeScene");
		Assert.Equal("PictureCubeScene", Scene);
		AssertColor(purple, Find<PictureCube>().Picture1.sprite.texture.GetPixel(128, 128));
		AssertColor(Color.yellow, Find<PictureCube>().Picture2.sprite.texture.GetPixel(128, 128));
	}

	[Fact]
	public void ACancelledOrUnreadablePickLeavesThePictureUnchanged()
	{
		OpenPictureCube();
		byte[] before = File.ReadAllBytes(PicturePath);

		Tap("Picture2");
		Tap("Cancel");
		Host.Frames(10);
		Tap("Picture2");
		Tap("Gallery");
		Host.Frames(10);
		Assert.DoesNotContain("message:", Host.State());
		try
		{
			File.WriteAllText(GalleryImage("photo.gif", Color.red), "GIF89a");
			Tap("Picture2");
			Tap("Camera");
			Host.Frames(10);
			Assert.Contains("message: Error: Filetype is unsupported", Host.State());
		}
		finally
		{
			Environment.SetEnvironmentVariable(NativeToolkit.ImageVariable, null);
		}
		Assert.Equal(before, File.ReadAllBytes(PicturePath));
	}
}
