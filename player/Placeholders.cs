// Blank placeholder assets for what the scripts load or the scenes hold: the cubette prefabs, their
// materials, sprites with a size, fonts and textures. Nothing is drawn, so none of them has art.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register must run before any scene is built: Host.Launch calls it ahead of Scenes.Register and
/// LoadScene, and SceneKit's Text sets the Font created here, which is null until Register runs.
/// </summary>
public static class Placeholders
{
	/// <summary>
	/// Each name gives one prefab under "Cubettes/Cubette" plus the name, e.g.
	/// "Cubettes/CubetteWoodNew"; only "Picture" sets isPicture.
	/// </summary>
	static readonly string[] skins = { "Classic", "WoodNew", "IconNew", "Fruit", "Neon", "Diamond", "Picture" };
	static readonly string[] moreFunIcons = { "Features/featureone_icon", "Features/featuretwo_icon", "Products/gameone_icon", "Products/gametwo_icon" };

	public static Font Font;

	public static void Register()
	{
		Font = new Font("Placeholder");
		foreach (string skin in skins)
		{
			GameObject prefab = new GameObject("Cubette" + skin);
			Cubette cubette = prefab.AddComponent<Cubette>();
			cubette.isPicture = skin == "Picture";
			prefab.GetComponent<MeshRenderer>().sharedMaterial = Material("Cubette" + skin);
			Resources.Register("Cubettes/Cubette" + skin, prefab);
		}
		// Only these three skins get a material per size, n running 2 to 5, e.g.
		// "Cubettes/Materials/Neon3x3": twelve in all.
		foreach (string skin in new[] { "WoodNew", "Fruit", "Neon" })
			for (int n = 2; n <= 5; n++)
				Resources.Register("Cubettes/Materials/" + skin + n + "x" + n, Material(skin + n + "x" + n));
		Resources.Register("Cubettes/Materials/Picture", Material("Picture"));
		foreach (string icon in moreFunIcons)
			Resources.Register("MoreFun/Android/" + icon, Sprite(icon));
	}

	public static Material Material(string name)
	{
		Material material = new Material(Shader.Find("Standard"));
		material.name = name;
		return material;
	}

	public static Texture2D Texture(string name, int width = 64, int height = 64)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}

	/// <summary>
	/// The sprite covers the whole texture with its pivot at the centre; callers that need a size
	/// pass it, otherwise it is 64 by 64.
	/// </summary>
	public static Sprite Sprite(string name, int width = 64, int height = 64)
	{
		Sprite sprite = UnityEngine.Sprite.Create(Texture(name, width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}
}
