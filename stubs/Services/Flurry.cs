// Stand-in for the Flurry analytics plugin for Unity (Analytics.Flurry and its MonoSingleton<T> base),
// written for this project: prints the session start and each event.
using UnityEngine;

/// <summary>
/// A MonoBehaviour with one instance: the first found in the scene, or one made on its own GameObject and
/// kept across scene loads.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
				{
					GameObject host = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(host);
					instance = host.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}

namespace Analytics
{
	public class Flurry : MonoSingleton<Flurry>
	{
		private string apiKey;

		/// <summary>
		/// Starts a session with the iOS and Android API keys (this stand-in uses the Android one).
		/// </summary>
		public void StartSession(string iosApiKey, string androidApiKey)
		{
			apiKey = androidApiKey;
			Debug.Log("Flurry: session started with key \"" + apiKey + "\"");
		}
	}
}
