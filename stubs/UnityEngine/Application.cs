// Stand-in for the Unity engine's Application, Time, Screen, PlayerPrefs, Debug and Resources, written for
// this project. Settings come from environment variables: CUBE_DATA_PATH (persistentDataPath) and
// CUBE_NETWORK_OFF=1 (no internet). PlayerPrefs live in a file under persistentDataPath; Debug prints to
// standard output; Resources hands out the assets the host registers and the text assets of the
// Resources folder shipped beside the build.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum StackTraceLogType
	{
		None
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }

		/// <summary>The length of one frame: the host runs 60 frames a second.</summary>
		public static float frameLength = 1f / 60f;

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			frameCount = 0;
		}

		internal static void Advance()
		{
			// Every step is exactly frameLength, so deltaTime never varies; Unity measures the
			// real time between frames.
			deltaTime = frameLength;
			time += frameLength;
			frameCount++;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values that only the host can change; Unity reports the real display.
		/// </summary>
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
		public static float dpi { get; internal set; } = 320f;
	}

	public static class Application
	{
		static string dataPath;

		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					dataPath = Environment.GetEnvironmentVariable("CUBE_DATA_PATH");
					if (string.IsNullOrEmpty(dataPath))
						dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CubePuzzle");
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
		}

		/// <summary>Host: points persistentDataPath at another folder (and PlayerPrefs at its file).</summary>
		public static void SetPersistentDataPath(string path)
		{
			Directory.CreateDirectory(path);
			dataPath = path;
			PlayerPrefs.Reload();
		}

		public static bool isEditor
		{
			// This stub always gives false; Unity gives true when the game runs inside the editor.
			get { return false; }
		}

		public static bool internetOff = Environment.GetEnvironmentVariable("CUBE_NETWORK_OFF") == "1";

		public static NetworkReachability internetReachability
		{
			get { return internetOff ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static int targetFrameRate { get; set; }
		public static StackTraceLogType stackTraceLogType { get; set; }

		public static void OpenURL(string url)
		{
			// This only prints the URL; Unity opens it in the system's browser.
			Console.WriteLine("[Application] OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("[Application] Quit");
			Engine.Quit();
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		internal static void Reload()
		{
			values = null;
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			// Each set writes the whole file at once; Unity keeps changes in memory until Save or
			// quit.
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			if (values != null)
				File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild
		{
			// This stub always gives false; Unity gives true in development builds and in the
			// editor.
			get { return false; }
		}

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly string[] textEndings = { ".txt", ".json", ".bytes", ".xml", ".csv" };

		/// <summary>Host: registers an asset under its Resources path; a GameObject becomes a prefab.</summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject)
				Engine.MakeAsset((GameObject)asset);
			if (string.IsNullOrEmpty(asset.name))
				asset.name = Path.GetFileName(path);
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset))
				return asset;
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				return null;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = textEndings.Select(e => Path.Combine(folder, path + e)).FirstOrDefault(File.Exists);
			if (file == null)
				return null;
			TextAsset text = new TextAsset(File.ReadAllText(file));
			text.name = Path.GetFileName(path);
			return text;
		}

		public static Object GetBuiltinResource(Type type, string path)
		{
			Object asset;
			if (!assets.TryGetValue(path, out asset))
			{
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = Path.GetFileNameWithoutExtension(path);
				assets[path] = asset;
			}
			return asset;
		}
	}
}
