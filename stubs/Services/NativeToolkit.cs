// Stand-in for the NativeToolkit plugin for Unity (device camera and photo gallery), written for this
// project: the "picked" or "shot" image is the file named by the environment variable CUBE_GALLERY_IMAGE.
using System;
using System.IO;
using UnityEngine;

public static class NativeToolkit
{
	/// <summary>
	/// The environment variable naming the image file that the gallery and camera hand back.
	/// </summary>
	public const string ImageVariable = "CUBE_GALLERY_IMAGE";

	/// <summary>
	/// Raised with the picked image and its path, or null and "Cancelled".
	/// </summary>
	public static event Action<Texture2D, string> OnImagePicked;

	/// <summary>
	/// Raised with the photo taken and its path, or null and "Cancelled".
	/// </summary>
	public static event Action<Texture2D, string> OnCameraShotComplete;

	/// <summary>
	/// Opens the gallery; the choice is the file named by CUBE_GALLERY_IMAGE, cancelled if unset or
	/// missing.
	/// </summary>
	public static void PickImage()
	{
		Texture2D image;
		string path;
		LoadChosenImage("PickImage", out image, out path);
		if (OnImagePicked != null)
		{
			OnImagePicked(image, path);
		}
	}

	/// <summary>
	/// Opens the camera; the photo is the file named by CUBE_GALLERY_IMAGE, cancelled if unset or
	/// missing.
	/// </summary>
	public static void TakeCameraShot()
	{
		Texture2D image;
		string path;
		LoadChosenImage("TakeCameraShot", out image, out path);
		if (OnCameraShotComplete != null)
		{
			OnCameraShotComplete(image, path);
		}
	}

	private static void LoadChosenImage(string caller, out Texture2D image, out string path)
	{
		image = null;
		path = Environment.GetEnvironmentVariable(ImageVariable);
		if (string.IsNullOrEmpty(path) || !File.Exists(path))
		{
			Debug.Log("NativeToolkit." + caller + ": no image file (" + ImageVariable + "=" + (path ?? string.Empty) + "), cancelled");
			path = "Cancelled";
			return;
		}
		Texture2D texture = new Texture2D(2, 2);
		if (texture.LoadImage(File.ReadAllBytes(path)))
		{
			image = texture;
			Debug.Log("NativeToolkit." + caller + ": loaded " + path + " (" + texture.width + "x" + texture.height + ")");
		}
		else
		{
			// The path is still handed back so the caller can report the unreadable file.
			Debug.Log("NativeToolkit." + caller + ": could not decode " + path);
		}
	}
}
