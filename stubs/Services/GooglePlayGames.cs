// Stand-in for the Google Play Games plugin for Unity (GooglePlayGames.PlayGamesPlatform and
// GooglePlayGames.BasicApi.PlayGamesClientConfiguration), written for this project: a local sign-in that
// succeeds unless the environment variable CUBE_SIGNIN_OFFLINE is 1, and leaderboards that print.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The client's settings; only the defaults exist here.
	/// </summary>
	public class PlayGamesClientConfiguration
	{
		private PlayGamesClientConfiguration()
		{
		}

		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	/// <summary>
	/// The Play Games social platform.
	/// </summary>
	public class PlayGamesPlatform : ISocialPlatform
	{
		/// <summary>
		/// Set to "1" to make sign-in fail as on a device with no connection or no account.
		/// </summary>
		public const string OfflineVariable = "CUBE_SIGNIN_OFFLINE";

		private static PlayGamesPlatform instance;
		private static bool debugLogEnabled;

		private readonly PlayGamesLocalUser user;
		private readonly Dictionary<string, List<long>> reportedScores = new Dictionary<string, List<long>>();

		private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
		{
			user = new PlayGamesLocalUser();
		}

		public static bool DebugLogEnabled
		{
			get { return debugLogEnabled; }
			set { debugLogEnabled = value; }
		}

		/// <summary>
		/// Creates the platform with this configuration, if it does not exist yet.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (instance != null)
			{
				Log("InitializeInstance: already initialised");
				return;
			}
			instance = new PlayGamesPlatform(configuration);
			Log("InitializeInstance");
		}

		/// <summary>
		/// Makes this platform Social.Active (creating it with default settings if needed) and returns it.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			if (instance == null)
			{
				instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build());
			}
			Social.Active = instance;
			Log("Activate");
			return instance;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		/// <summary>
		/// Reports a score: printed and kept for the board; answers true when signed in.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool success = user.authenticated;
			if (success)
			{
				List<long> scores;
				if (!reportedScores.TryGetValue(board ?? string.Empty, out scores))
				{
					scores = new List<long>();
					reportedScores[board ?? string.Empty] = scores;
				}
				scores.Add(score);
				Debug.Log("PlayGames: ReportScore " + score + " to leaderboard \"" + board + "\"");
			}
			else
			{
				Debug.Log("PlayGames: ReportScore " + score + " to leaderboard \"" + board + "\" failed: not signed in");
			}
			if (callback != null)
			{
				callback(success);
			}
		}

		/// <summary>
		/// Shows a leaderboard: prints the board and the scores reported to it in this session.
		/// </summary>
		public void ShowLeaderboardUI(string leaderboardId)
		{
			List<long> scores;
			string list = reportedScores.TryGetValue(leaderboardId ?? string.Empty, out scores) && scores.Count > 0
				? string.Join(", ", scores)
				: "no scores reported";
			Debug.Log("PlayGames: ShowLeaderboardUI \"" + leaderboardId + "\" (" + list + ")");
		}

		private static void Log(string text)
		{
			if (debugLogEnabled)
			{
				Debug.Log("PlayGames: " + text);
			}
		}

		private class PlayGamesLocalUser : ILocalUser
		{
			private bool signedIn;

			public bool authenticated
			{
				get { return signedIn; }
			}

			/// <summary>
			/// Signs in: succeeds unless CUBE_SIGNIN_OFFLINE is 1.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				bool offline = Environment.GetEnvironmentVariable(OfflineVariable) == "1";
				signedIn = !offline;
				Debug.Log("PlayGames: Authenticate " + (signedIn ? "succeeded" : "failed (offline)"));
				if (callback != null)
				{
					callback(signedIn);
				}
			}
		}
	}
}
