// The console host that does the engine's part for the game: it registers the scenes and the blank
// placeholder assets, loads scene 0 (or a named scene), steps the frames at 60 a second and feeds the
// input that its commands ask for. Nothing is drawn; "state" prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	public const int ScreenWidth = 720;
	public const int ScreenHeight = 1280;

	/// <summary>Starts the game as a fresh launch would: new statics, the scenes and assets registered,
	/// then the first scene loaded.</summary>
	public static void Launch(string scene = null)
	{
		Engine.Reset();
		ResetStatics();
		touching = false;
		Placeholders.Register();
		Scenes.Register();
		Engine.SetScreen(ScreenWidth, ScreenHeight, 320f);
		Engine.LoadScene(scene == null ? (object)0 : scene);
	}

	// A new process starts with fresh static fields. Several launches in one process get the same: the
	// first launch notes each game and stand-in static as its initializer left it, later launches put
	// those values back and empty the collections. The engine resets its own state (Engine.Reset) and
	// keeps its settings; the solver's tables are only a cache and stay.
	static List<KeyValuePair<FieldInfo, object>> initialStatics;

	static void ResetStatics()
	{
		if (initialStatics == null)
		{
			initialStatics = new List<KeyValuePair<FieldInfo, object>>();
			List<Type> types = new List<Type>();
			foreach (Assembly assembly in new[] { typeof(CubeManager).Assembly, typeof(Engine).Assembly })
				types.AddRange(assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !SolverTypes.Contains(t.Name)
					&& (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine") || t.Name == "Social")));
			foreach (Type t in typeof(CubeManager).Assembly.GetTypes())
				for (Type b = t.BaseType; b != null; b = b.BaseType)
					if (b.IsGenericType && !b.ContainsGenericParameters)
						types.Add(b);
			foreach (Type t in types.Distinct())
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral)
						initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			return;
		}
		foreach (KeyValuePair<FieldInfo, object> pair in initialStatics)
		{
			System.Collections.ICollection collection = pair.Value as System.Collections.ICollection;
			if (!pair.Key.IsInitOnly)
				pair.Key.SetValue(null, pair.Value);
			else if (collection != null && !(collection is Array))
				collection.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(collection, null);
		}
	}

	static readonly string[] SolverTypes = { "Search", "CubieCube", "FaceCube", "CoordCube", "KociembaTables" };

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
			Engine.Step();
	}

	/// <summary>Puts a finger down at a screen point, drags it to another over some frames and lifts it.</summary>
	public static void Drag(Vector2 from, Vector2 to, int frames = 20, int finger = 0)
	{
		Touch(finger, from);
		Frames(2);
		for (int i = 1; i <= frames; i++)
		{
			Touch(finger, Vector2.Lerp(from, to, (float)i / frames));
			Frames(1);
		}
		Release(finger);
		Frames(2);
	}

	// The slider that the first finger went down on follows that finger until it is lifted, as with
	// Unity's event system: its value goes from minValue at its left end to maxValue at its right.
	static Slider slider;
	static bool touching;

	/// <summary>Puts a finger down at a screen point, or moves it there.</summary>
	public static void Touch(int finger, Vector2 point)
	{
		if (finger == 0)
		{
			if (!touching)
				slider = UIControls<Slider>().FirstOrDefault(s => s.interactable && !BehindMessageBox(s.transform) && ScreenRect((RectTransform)s.transform).Contains(point));
			touching = true;
			if (slider != null)
			{
				Rect rect = ScreenRect((RectTransform)slider.transform);
				Handle(() => slider.value = Mathf.Lerp(slider.minValue, slider.maxValue, (point.x - rect.x) / rect.width));
			}
		}
		Input.SetTouch(finger, point);
	}

	public static void Release(int finger)
	{
		if (finger == 0)
			touching = false;
		Input.ReleaseTouch(finger);
	}

	// The canvas covers the screen with its centre at the world's origin.
	static Rect ScreenRect(RectTransform t)
	{
		Rect r = t.rect;
		return new Rect(t.position.x + r.x + Screen.width / 2f, t.position.y + r.y + Screen.height / 2f, r.width, r.height);
	}

	// An exception in a UI handler is logged and the frames go on, as in Unity.
	static void Handle(Action handler)
	{
		try
		{
			handler();
		}
		catch (Exception e)
		{
			Engine.Exceptions.Add(e);
			Debug.LogException(e);
		}
	}

	/// <summary>Taps an active object by name: a 3D button with a touch at its screen point, a UI
	/// button (found by its name or its label) through its onClick and a toggle through its
	/// OnPointerClick, as the event system does.</summary>
	public static bool Tap(string name)
	{
		Selectable control = UIControls<Selectable>().FirstOrDefault(b => (b is Button || b is Toggle) && b.name == name)
			?? UIControls<Button>().FirstOrDefault(b => b.GetComponentsInChildren<Text>().Any(t => t.text == name));
		if (control != null)
		{
			if (!control.interactable || UnityEngine.Object.FindObjectOfType<EventSystem>() == null || BehindMessageBox(control.transform))
				return false;
			if (control is Toggle)
				Handle(() => ((Toggle)control).OnPointerClick(null));
			else
				Handle(((Button)control).onClick.Invoke);
			Frames(1);
			return true;
		}
		GameObject target = GameObject.Find(name);
		if (target == null || Camera.main == null)
			return false;
		Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
		Touch(0, new Vector2(point.x, point.y));
		Frames(2);
		Release(0);
		Frames(2);
		return true;
	}

	// An open message box covers the screen: only its own buttons take a tap.
	static bool BehindMessageBox(Transform button)
	{
		MessageBox box = MessageBoxQueue.Instance != null ? MessageBoxQueue.Instance.CurrentMessageBox : null;
		return box != null && box.IsVisible && !box.HasButton(button.GetComponent<Button>());
	}

	static IEnumerable<T> UIControls<T>() where T : Selectable
	{
		return UnityEngine.Object.FindObjectsOfType<T>().Where(b => b.isActiveAndEnabled);
	}

	/// <summary>What a player would see: the scene, the texts, the open message box and the cube.</summary>
	public static string State()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text)))
			sb.AppendLine("text " + text.name + ": " + text.text.Replace("\n", " | "));
		MessageBox box = MessageBoxQueue.Instance != null ? MessageBoxQueue.Instance.CurrentMessageBox : null;
		if (box != null && box.IsVisible)
		{
			sb.Append("message: " + box.MessageInfo.Title + ": " + box.MessageInfo.Text.Replace("\n", " | ") + " [");
			for (int i = 0; i < box.NumberOfButtons(); i++)
				sb.Append((i > 0 ? ", " : "") + box.GetButton(i).GetComponentInChildren<Text>().text);
			sb.AppendLine("]");
		}
		Cube cube = UnityEngine.Object.FindObjectOfType<Cube>();
		if (cube != null)
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "cube: {0} {1} state {2} moves {3} time {4:0.0} solved {5}",
				cube.type, cube.cubeSize, cube.State, MoveManager.MoveCount, cube.TimePassed, cube.IsSolved));
		return sb.ToString();
	}

	/// <summary>Runs one command line; returns what it prints.</summary>
	public static string Run(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return "";
		Func<int, float> num = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		int finger = 0;
		switch (w[0])
		{
		case "wait":
			Frames(w.Length > 1 ? (int)num(1) : 1);
			return "";
		case "touch":
			if (w.Length > 3)
				finger = (int)num(3);
			Touch(finger, new Vector2(num(1), num(2)));
			Frames(1);
			return "";
		case "release":
			Release(w.Length > 1 ? (int)num(1) : 0);
			Frames(1);
			return "";
		case "drag":
			Drag(new Vector2(num(1), num(2)), new Vector2(num(3), num(4)), w.Length > 5 ? (int)num(5) : 20);
			return "";
		case "tap":
			string name = string.Join(" ", w.Skip(1));
			return Tap(name) ? "" : "nothing to tap: " + name + "\n";
		case "key":
			KeyCode key;
			if (w.Length < 2 || !Enum.TryParse(w[1], true, out key))
				return "unknown key: " + line + "\n";
			Input.PressKey(key);
			Frames(1);
			return "";
		case "pause":
			Engine.Pause(true);
			return "";
		case "resume":
			Engine.Pause(false);
			return "";
		case "state":
			return State();
		case "quit":
			Engine.Quit();
			return "";
		default:
			return "unknown command: " + line + "\n";
		}
	}
}
