// Stand-in for the Unity engine's Social API (UnityEngine.Social and the UnityEngine.SocialPlatforms
// interfaces), written for this project: the active social platform and its local user, with a default
// platform that has no service behind it.
using System;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// The player signed in on this device.
	/// </summary>
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}

	/// <summary>
	/// A social service: its local user and score reporting.
	/// </summary>
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	/// <summary>
	/// The entry point to the active social platform.
	/// </summary>
	public static class Social
	{
		private static ISocialPlatform active;

		/// <summary>
		/// The platform in use; until one is set, a local platform with no service behind it.
		/// </summary>
		public static ISocialPlatform Active
		{
			get
			{
				if (active == null)
				{
					active = new LocalSocialPlatform();
				}
				return active;
			}
			set
			{
				active = value;
			}
		}

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		/// <summary>
		/// The default platform: there is no service, so sign-in and score reports fail.
		/// </summary>
		private class LocalSocialPlatform : ISocialPlatform
		{
			private readonly LocalUser user = new LocalUser();

			public ILocalUser localUser
			{
				get { return user; }
			}

			public void ReportScore(long score, string board, Action<bool> callback)
			{
				Debug.Log("Social: no social platform active; score " + score + " for board \"" + board + "\" not reported");
				if (callback != null)
				{
					callback(false);
				}
			}

			private class LocalUser : ILocalUser
			{
				public bool authenticated
				{
					get { return false; }
				}

				public void Authenticate(Action<bool> callback)
				{
					Debug.Log("Social: no social platform active; sign-in fails");
					if (callback != null)
					{
						callback(false);
					}
				}
			}
		}
	}
}
