// What the engine's scene files would hold, built in code: small helpers that create objects with
// their components and set the inspector fields the scripts expect.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	public const int ButtonLayer = 8;

	public static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>Sets a private inspector field ([SerializeField]) by name.</summary>
	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	public static Camera MainCamera(Vector3 position, Vector3 lookAt)
	{
		Camera cam = Add<Camera>("Main Camera");
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = position;
		cam.transform.LookAt(lookAt);
		return cam;
	}

	/// <summary>A background camera drawing one of the background textures on a quad.</summary>
	public static Background Background()
	{
		GameObject go = Obj("Background Camera");
		go.AddComponent<Camera>();
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>().sharedMaterial = Placeholders.Material("Background");
		Background background = go.AddComponent<Background>();
		background.backgrounds = new System.Collections.Generic.List<Texture2D> { Placeholders.Texture("Background1"), Placeholders.Texture("Background2") };
		return background;
	}

	/// <summary>A 3D button: a box collider on the button layer, in front of the camera it belongs to.</summary>
	public static Button3D Button3D(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.layer = ButtonLayer;
		go.transform.localPosition = localPosition;
		go.transform.localScale = new Vector3(0.8f, 0.3f, 0.1f);
		go.AddComponent<BoxCollider>();
		Add<SpriteRenderer>(name + "Sprite", go.transform).sprite = Placeholders.Sprite(name);
		return go.AddComponent<Button3D>();
	}

	public static Canvas Canvas(string name)
	{
		Canvas canvas = Add<Canvas>(name);
		Add<EventSystem>("EventSystem");
		return canvas;
	}

	public static RectTransform Rect(string name, Transform parent)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		return (RectTransform)go.transform;
	}

	public static Image Image(string name, Transform parent)
	{
		Image image = Add<Image>(name, parent);
		image.sprite = Placeholders.Sprite(name);
		return image;
	}

	public static Text Text(string name, Transform parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.font = Placeholders.Font;
		t.text = text;
		return t;
	}

	/// <summary>A UI button: an image with a Button whose onClick calls the handler, and a label.</summary>
	public static Button Button(string name, Transform parent, UnityAction onClick, string label = null)
	{
		Image image = Image(name, parent);
		Button button = image.gameObject.AddComponent<Button>();
		button.targetGraphic = image;
		if (onClick != null)
			button.onClick.AddListener(onClick);
		if (label != null)
			Text(name + "Text", image.transform, label);
		return button;
	}

	/// <summary>The message box system every screen with dialogs holds.</summary>
	public static MessageBoxQueue MessageBoxQueue(Canvas canvas)
	{
		MessageBoxQueue queue = Add<MessageBoxQueue>("MessageBoxQueue", canvas.transform);
		queue.TargetCanvas = canvas;
		queue.MessageBoxTitleFont = queue.MessageBoxMessageFont = queue.MessageBoxButtonFont = Placeholders.Font;
		queue.MessageBoxInfoHeaderSprite = Placeholders.Sprite("MessageBoxInfoHeader");
		queue.MessageBoxWarningHeaderSprite = Placeholders.Sprite("MessageBoxWarningHeader");
		queue.MessageBoxErrorHeaderSprite = Placeholders.Sprite("MessageBoxErrorHeader");
		queue.MessageBoxBodySprite = Placeholders.Sprite("MessageBoxBody");
		queue.MessageBoxButtonSprite = Placeholders.Sprite("MessageBoxButton");
		return queue;
	}

	/// <summary>The services each scene holds: they survive scene loads, and later copies step aside.</summary>
	public static void Services()
	{
		Add<GameManager>("GameManager");
		Add<Button3DNotifier>("Button3DNotifier").TargetLayers = 1 << ButtonLayer;
		Add<UnibillStartup>("UnibillStartup");
		Add<AdsHelper>("AdsHelper");
		Add<UpsightHelper>("UpsightHelper");
	}
}
