// Stand-in for the Unity engine's player loop, written for this project: it keeps the scene's objects,
// sends the script messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, ...) in
// the engine's order, runs Invoke timers, destroys objects at the end of the frame and loads scenes.
// A host program (player/) registers a builder per scene and steps the frames; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static List<GameObject> building;
		static object pendingScene;

		/// <summary>Exceptions thrown by the scripts; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static bool QuitRequested { get; internal set; }

		/// <summary>Destroys every object, forgets the scenes' state and resets the clock.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			Exceptions.Clear();
			pendingScene = null;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
			SceneManagement.SceneManager.Reset();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building != null)
				building.Add(go);
		}

		internal static void MakeAsset(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.isAsset = true;
				objects.Remove(t.gameObject);
				if (building != null)
					building.Remove(t.gameObject);
			}
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(go => !go.destroyed).ToArray();
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c))
						yield return c;
			}
		}

		static IEnumerable<Behaviour> LiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Behaviour && !c.destroyed)
							list.Add((Behaviour)c);
			return list;
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				if (found != null)
					break;
			}
			methodCache[key] = found;
			return found;
		}

		internal static bool Send(MonoBehaviour target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null)
				return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Exceptions.Add(e.InnerException);
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		static void Message(Behaviour b, string name)
		{
			if (b is MonoBehaviour && !b.destroyed)
				Send((MonoBehaviour)b, name, null);
		}

		/// <summary>Sends a message with one argument, such as OnApplicationPause(true), to every active script.</summary>
		public static void Broadcast(string name, object arg)
		{
			foreach (Behaviour b in LiveBehaviours())
				if (b is MonoBehaviour && !b.destroyed)
					Send((MonoBehaviour)b, name, arg);
		}

		// ---- life cycle ----

		static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Message(b, "Awake");
			}
			if (b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				Message(b, "OnEnable");
				b.needsLayout = true;
			}
		}

		internal static void ComponentAdded(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || c.gameObject.isAsset || building != null)
				return;
			if (c.gameObject.activeInHierarchy)
				Wake(b);
		}

		internal static void EnabledChanged(Behaviour b, bool value)
		{
			if (b.gameObject == null || b.gameObject.isAsset || !b.gameObject.activeInHierarchy || building != null)
				return;
			if (value)
				Wake(b);
			else
				Message(b, "OnDisable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive, bool wasActive)
		{
			if (go.isAsset || building != null)
				return;
			if (!nowActive && wasActive)
			{
				foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(false))
					if (b.enabledFlag)
						Message(b, "OnDisable");
			}
			else if (nowActive && !wasActive)
			{
				foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(false))
					Wake(b);
			}
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (delay > 0f)
			{
				float at = Time.time + delay;
				delayedDestroys.Add(new KeyValuePair<float, Object>(at, obj));
				return;
			}
			if (!destroyQueue.Contains(obj))
				destroyQueue.Add(obj);
		}

		static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c, active);
				go.transform.Detach();
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform)
				{
					DestroyNow(comp.gameObject);
					return;
				}
				DestroyComponent(comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			Behaviour b = c as Behaviour;
			if (b != null && !c.gameObject.isAsset)
			{
				if (active && b.enabledFlag && b.awoken)
					Message(b, "OnDisable");
				if (b.awoken)
					Message(b, "OnDestroy");
			}
			c.destroyed = true;
			invokes.RemoveAll(i => i.target == c);
		}

		// ---- Invoke ----

		internal static void ScheduleInvoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add(new PendingInvoke { target = target, method = method, time = Time.time + delay });
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke inv in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToArray())
			{
				invokes.Remove(inv);
				if (inv.target != null && !inv.target.destroyed)
					Send(inv.target, inv.method, null);
			}
			foreach (KeyValuePair<float, Object> d in delayedDestroys.Where(d => d.Key <= Time.time).ToArray())
			{
				delayedDestroys.Remove(d);
				ScheduleDestroy(d.Value, 0f);
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original as GameObject;
			if (source == null && original is Component)
				source = ((Component)original).gameObject;
			if (source == null)
			{
				// An object that is neither a GameObject nor a Component is copied member by
				// member here, nonserialized fields and shared references included, whereas
				// Unity's Instantiate copies only serialized data.
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> created = new List<GameObject>();
			List<GameObject> outer = building;
			building = created;
			GameObject clone = CloneTree(source, map);
			building = outer;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			clone.name = source.name + "(Clone)";
			if (parent != null)
				clone.transform.SetParent(parent, position.HasValue);
			if (position.HasValue)
				clone.transform.position = position.Value;
			if (rotation.HasValue)
				clone.transform.rotation = rotation.Value;
			if (outer != null)
				outer.AddRange(created);
			else
				WakeAll(created);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new Type[] { typeof(RectTransform) } : new Type[0]);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			RectTransform srcRect = source.transform as RectTransform;
			if (srcRect != null)
			{
				RectTransform dst = (RectTransform)copy.transform;
				dst.anchorMin = srcRect.anchorMin;
				dst.anchorMax = srcRect.anchorMax;
				dst.pivot = srcRect.pivot;
				dst.sizeDelta = srcRect.sizeDelta;
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.owner = copy;
				copy.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = engineType || t.Assembly == typeof(Engine).Assembly
						|| (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
					if (!serialized || f.IsInitOnly)
						continue;
					object value = f.GetValue(from);
					Object asObject = value as Object;
					Object mapped;
					if (!ReferenceEquals(asObject, null) && map.TryGetValue(asObject, out mapped))
						value = mapped;
					// The value is assigned as it is, so an array or list field of the clone is
					// the same instance as the original's, whereas Unity's Instantiate gives the
					// clone its own copy of serialized arrays and lists.
					f.SetValue(to, value);
				}
			}
			Behaviour b = from as Behaviour;
			if (b != null)
			{
				Behaviour nb = (Behaviour)to;
				nb.enabledFlag = b.enabledFlag;
				nb.awoken = false;
				nb.started = false;
				nb.needsLayout = false;
			}
		}

		static void WakeAll(List<GameObject> created)
		{
			foreach (GameObject go in created.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour && !c.destroyed)
						Wake((Behaviour)c);
			}
		}

		// ---- scenes ----

		/// <summary>Builds a scene: the builder creates its objects; their Awake and OnEnable run once all exist.</summary>
		internal static void Build(Action builder)
		{
			List<GameObject> created = new List<GameObject>();
			building = created;
			try
			{
				builder();
			}
			finally
			{
				building = null;
			}
			WakeAll(created);
		}

		internal static void RequestScene(object nameOrIndex)
		{
			pendingScene = nameOrIndex;
		}

		static void LoadPendingScene()
		{
			object scene = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.transform.root.gameObject.keptOnLoad)
					DestroyNow(go);
			SceneManagement.SceneManager.Open(scene);
		}

		/// <summary>Loads a scene at once, as the engine does for scene 0 when the game starts.</summary>
		public static void LoadScene(object nameOrIndex)
		{
			pendingScene = nameOrIndex;
			LoadPendingScene();
		}

		// ---- the frame ----

		/// <summary>Runs one frame: Start for new scripts, Invoke timers, Update, LateUpdate, the layout pass,
		/// then the deferred destroys and any scene load.</summary>
		public static void Step()
		{
			Time.Advance();
			Input.BeginFrame();
			RunStarts();
			RunInvokes();
			foreach (Behaviour b in LiveBehaviours())
				if (b.started && b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy)
					Message(b, "Update");
			foreach (Behaviour b in LiveBehaviours())
				if (b.started && b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy)
					Message(b, "LateUpdate");
			RunStarts();
			// OnRectTransformDimensionsChange goes to every started, enabled script flagged by
			// OnEnable or by a screen-size change in SetScreen, whether or not its object has a
			// RectTransform, whereas Unity sends it when a RectTransform's dimensions change.
			foreach (Behaviour b in LiveBehaviours())
			{
				if (b.needsLayout && b.started && b.enabledFlag && !b.destroyed)
				{
					b.needsLayout = false;
					Message(b, "OnRectTransformDimensionsChange");
				}
			}
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue)
					DestroyNow(o);
			}
			if (pendingScene != null)
				LoadPendingScene();
			Input.EndFrame();
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (Behaviour b in LiveBehaviours())
				{
					if (!b.started && b.awoken && b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy)
					{
						b.started = true;
						any = true;
						Message(b, "Start");
					}
				}
			}
		}

		/// <summary>The screen's size changed: sets it and sends OnRectTransformDimensionsChange.</summary>
		public static void SetScreen(int width, int height, float dpi)
		{
			bool changed = Screen.width != width || Screen.height != height;
			Screen.width = width;
			Screen.height = height;
			Screen.dpi = dpi;
			if (changed)
				foreach (Behaviour b in LiveBehaviours())
					b.needsLayout = true;
		}

		/// <summary>The application is paused (sent to the background) or resumed.</summary>
		public static void Pause(bool paused)
		{
			Broadcast("OnApplicationPause", paused);
		}

		/// <summary>The application quits: OnApplicationQuit goes to every active script.</summary>
		public static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
			QuitRequested = true;
		}
	}
}
