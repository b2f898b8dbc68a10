// Stand-in for the Unity engine's Input, Touch and KeyCode, written for this project: the host program
// feeds fingers and key presses; each frame turns them into touches with phases, and the mouse follows the
// first touch as it does on a phone.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public enum KeyCode
	{
		Escape = 27,
		Space = 32,
		B = 98
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		class Finger
		{
			public int id;
			public Vector2 position;
			public Vector2 framePosition;
			public bool began = true;
			public bool released;
		}

		static readonly List<Finger> fingers = new List<Finger>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();
		static Touch[] frameTouches = new Touch[0];
		static Vector3 lastMouse;

		public static bool multiTouchEnabled { get; set; }
		public static Vector3 acceleration { get; set; }

		internal static void Reset()
		{
			fingers.Clear();
			pressed.Clear();
			frameKeys.Clear();
			frameTouches = new Touch[0];
		}

		/// <summary>Host: puts a finger down, or moves it, at a screen point.</summary>
		public static void SetTouch(int fingerId, Vector2 position)
		{
			Finger f = fingers.FirstOrDefault(x => x.id == fingerId && !x.released);
			if (f == null)
				fingers.Add(new Finger { id = fingerId, position = position, framePosition = position });
			else
				f.position = position;
		}

		/// <summary>Host: lifts a finger.</summary>
		public static void ReleaseTouch(int fingerId)
		{
			Finger f = fingers.FirstOrDefault(x => x.id == fingerId && !x.released);
			if (f != null)
				f.released = true;
		}

		/// <summary>Host: presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		internal static void BeginFrame()
		{
			frameKeys.Clear();
			frameKeys.UnionWith(pressed);
			pressed.Clear();
			frameTouches = fingers.Select(f => new Touch
			{
				fingerId = f.id,
				position = f.position,
				deltaPosition = f.began ? Vector2.zero : f.position - f.framePosition,
				phase = f.began ? TouchPhase.Began : f.released ? TouchPhase.Ended
					: f.position != f.framePosition ? TouchPhase.Moved : TouchPhase.Stationary
			}).ToArray();
			if (frameTouches.Length > 0)
				lastMouse = frameTouches[0].position;
		}

		internal static void EndFrame()
		{
			fingers.RemoveAll(f => f.released && !f.began);
			foreach (Finger f in fingers)
			{
				f.began = false;
				f.framePosition = f.position;
			}
		}

		public static int touchCount
		{
			get { return frameTouches.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])frameTouches.Clone(); }
		}

		public static Touch GetTouch(int index)
		{
			return frameTouches[index];
		}

		public static Vector3 mousePosition
		{
			get { return lastMouse; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && frameTouches.Length > 0 && frameTouches[0].phase == TouchPhase.Began;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && frameTouches.Length > 0 && frameTouches[0].phase == TouchPhase.Ended;
		}

		/// <summary>
		/// GetKey is the same as GetKeyDown here, true only in the frame after PressKey, whereas
		/// Unity's GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key)
		{
			return frameKeys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return frameKeys.Contains(key);
		}

		public static bool GetKeyDown(string name)
		{
			KeyCode key;
			return Enum.TryParse(name, true, out key) && GetKeyDown(key);
		}

		public static bool GetButtonDown(string buttonName)
		{
			// Any button name other than Jump gives false here, whereas Unity throws an
			// ArgumentException for a name not set up in its Input Manager.
			return buttonName == "Jump" && GetKeyDown(KeyCode.Space);
		}
	}
}
