// Stand-in for the Unity engine's UnityEngine.SceneManagement, written for this project: the host
// registers a builder for each scene in build order; LoadScene takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly List<KeyValuePair<string, Action>> builders = new List<KeyValuePair<string, Action>>();
		static Scene active = new Scene { name = "", buildIndex = -1 };

		/// <summary>Host: adds a scene to the build list; its builder creates the scene's objects.</summary>
		public static void Register(string name, Action builder)
		{
			builders.Add(new KeyValuePair<string, Action>(name, builder));
		}

		internal static void Reset()
		{
			builders.Clear();
			active = new Scene { name = "", buildIndex = -1 };
		}

		public static Scene GetActiveScene()
		{
			return active;
		}

		public static void LoadScene(string sceneName)
		{
			Engine.RequestScene(sceneName);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.RequestScene(sceneBuildIndex);
		}

		internal static void Open(object scene)
		{
			int index = scene is int ? (int)scene : builders.FindIndex(b => b.Key == (string)scene);
			if (index < 0 || index >= builders.Count)
			{
				Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			active = new Scene { name = builders[index].Key, buildIndex = index };
			Console.WriteLine("[Scene] " + active.name);
			Engine.Build(builders[index].Value);
		}
	}
}
