// Stand-in for the Tapdaq ads SDK for Unity (namespace Tapdaq), written for this project: no network and
// no ads; loads make a tag ready at once, shows run through the display callbacks and close, and every
// request is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
	/// <summary>
	/// What an ad callback is about: its type ("INTERSTITIAL" or "VIDEO"), its tag and a message.
	/// </summary>
	public class TDAdEvent
	{
		public const string InterstitialType = "INTERSTITIAL";
		public const string VideoType = "VIDEO";

		public string adType;
		public string message;
		public string tag;

		public TDAdEvent(string adType, string message, string tag)
		{
			this.adType = adType;
			this.message = message;
			this.tag = tag;
		}

		public bool IsInterstitialEvent()
		{
			return adType == InterstitialType;
		}

		public override string ToString()
		{
			return adType + " [" + tag + "] " + message;
		}
	}

	/// <summary>
	/// The SDK's events.
	/// </summary>
	public static class TDCallbacks
	{
		public static event Action TapdaqConfigLoaded;
		public static event Action<TDAdEvent> AdAvailable;
		public static event Action<TDAdEvent> AdWillDisplay;
		public static event Action<TDAdEvent> AdDidDisplay;
		public static event Action<TDAdEvent> AdClosed;

		internal static void RaiseConfigLoaded()
		{
			Log("TapdaqConfigLoaded");
			TapdaqConfigLoaded?.Invoke();
		}

		internal static void RaiseAdAvailable(TDAdEvent e)
		{
			Log("AdAvailable " + e);
			AdAvailable?.Invoke(e);
		}

		internal static void RaiseAdWillDisplay(TDAdEvent e)
		{
			Log("AdWillDisplay " + e);
			AdWillDisplay?.Invoke(e);
		}

		internal static void RaiseAdDidDisplay(TDAdEvent e)
		{
			Log("AdDidDisplay " + e);
			AdDidDisplay?.Invoke(e);
		}

		internal static void RaiseAdClosed(TDAdEvent e)
		{
			Log("AdClosed " + e);
			AdClosed?.Invoke(e);
		}

		private static void Log(string text)
		{
			Debug.Log("Tapdaq: " + text);
		}
	}

	/// <summary>
	/// The SDK's entry points. Ready ads are kept per type and tag.
	/// </summary>
	public static class AdManager
	{
		private static readonly HashSet<string> readyInterstitials = new HashSet<string>();
		private static readonly HashSet<string> readyVideos = new HashSet<string>();
		private static bool initialised;

		/// <summary>
		/// Starts the SDK. The config "arrives" on the next frame, when TapdaqConfigLoaded is raised,
		/// so listeners that subscribe right after this call (in OnEnable after an Awake) still hear it.
		/// </summary>
		public static void Init()
		{
			Debug.Log("Tapdaq: Init" + (initialised ? " (again)" : string.Empty));
			initialised = true;
			TapdaqDispatcher.Post(TDCallbacks.RaiseConfigLoaded);
		}

		public static void LoadInterstitialWithTag(string tag)
		{
			Load(readyInterstitials, TDAdEvent.InterstitialType, tag);
		}

		public static void LoadVideoWithTag(string tag)
		{
			Load(readyVideos, TDAdEvent.VideoType, tag);
		}

		public static bool IsInterstitialReadyWithTag(string tag)
		{
			return readyInterstitials.Contains(tag ?? string.Empty);
		}

		public static bool IsVideoReadyWithTag(string tag)
		{
			return readyVideos.Contains(tag ?? string.Empty);
		}

		public static void ShowInterstitial(string tag)
		{
			Show(readyInterstitials, TDAdEvent.InterstitialType, tag);
		}

		public static void ShowVideo(string tag)
		{
			Show(readyVideos, TDAdEvent.VideoType, tag);
		}

		private static void Load(HashSet<string> ready, string adType, string tag)
		{
			tag = tag ?? string.Empty;
			Debug.Log("Tapdaq: load " + adType + " [" + tag + "]");
			ready.Add(tag);
			TDCallbacks.RaiseAdAvailable(new TDAdEvent(adType, "Loaded", tag));
		}

		private static void Show(HashSet<string> ready, string adType, string tag)
		{
			tag = tag ?? string.Empty;
			Debug.Log("Tapdaq: show " + adType + " [" + tag + "]");
			if (!ready.Remove(tag))
			{
				Debug.Log("Tapdaq: no " + adType + " ready for [" + tag + "], nothing shown");
				return;
			}
			TDCallbacks.RaiseAdWillDisplay(new TDAdEvent(adType, "Will display", tag));
			TDCallbacks.RaiseAdDidDisplay(new TDAdEvent(adType, "Did display", tag));
			TDCallbacks.RaiseAdClosed(new TDAdEvent(adType, "Closed", tag));
		}
	}

	/// <summary>
	/// Runs posted callbacks on the next frame's Update, from a hidden object kept across scene loads
	/// that removes itself when it has nothing left to run.
	/// </summary>
	internal class TapdaqDispatcher : MonoBehaviour
	{
		private static readonly List<Action> pending = new List<Action>();
		private static TapdaqDispatcher runner;

		public static void Post(Action action)
		{
			pending.Add(action);
			if (runner == null)
			{
				GameObject host = new GameObject("_TapdaqDispatcher");
				DontDestroyOnLoad(host);
				runner = host.AddComponent<TapdaqDispatcher>();
			}
		}

		private void Update()
		{
			Action[] actions = pending.ToArray();
			pending.Clear();
			foreach (Action action in actions)
			{
				action();
			}
			if (pending.Count == 0)
			{
				runner = null;
				Destroy(gameObject);
			}
		}
	}
}
