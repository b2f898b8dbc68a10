using System;
using System.IO;
using System.Linq;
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

	// The colour that the camera sees at the middle of the cube: the atlas cell of the face, turned
	// toward the camera, of the cubette nearest to it.
	static Color Seen(Texture2D atlas)
	{
		Vector3 eye = Camera.main.transform.position;
		Cubette nearest = Find<PictureCube>().GetComponentsInChildren<Cubette>().OrderBy(c => (c.transform.position - eye).magnitude).First();
		Vector3[] normals = { Vector3.left, Vector3.right, Vector3.up, Vector3.down, Vector3.forward, Vector3.back };
		int face = Enumerable.Range(0, 6).OrderByDescending(i => Vector3.Dot(nearest.transform.rotation * normals[i], eye - nearest.transform.position)).First();
		Vector2[] uv = nearest.GetComponent<MeshFilter>().mesh.uv;
		Vector2 centre = (uv[face * 4] + uv[face * 4 + 3]) / 2f;
		return atlas.GetPixel((int)(centre.x * atlas.width), (int)(centre.y * atlas.height));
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
			Host.Frames(120);
			AssertColor(purple, Find<PictureCube>().Picture1.sprite.texture.GetPixel(128, 128));
			Texture2D saved = new Texture2D(2, 2);
			saved.LoadImage(File.ReadAllBytes(PicturePath));
			AssertColor(purple, saved.GetPixel(128, 128));
			// The cube has turned the face just set toward the camera.
			AssertColor(purple, Seen(saved));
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

		// A picture file too small to be a picture is replaced by the default faces, with an error.
		File.WriteAllBytes(PicturePath, new byte[5000]);
		Launch("PictureCubeScene");
		Assert.Contains("message: Error: Something went wrong and the picture cannot be used any longer", Host.State());
		Tap("Close");
		Assert.DoesNotContain("message:", Host.State());
		AssertColor(Color.yellow, Find<PictureCube>().Picture2.sprite.texture.GetPixel(128, 128));
		Assert.Equal(before, File.ReadAllBytes(PicturePath));
	}
}
