// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: Game Center sign-in is not rebuilt; a local user
// signs in, and reported achievement progress is kept in ReportedProgress and printed.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> inCallback);
		bool authenticated { get; }
		bool underage { get; }
	}

	//! @brief The player on this machine: a local user, signed in without a server.
	internal class LocalUser : ILocalUser
	{
		private bool mAuthenticated = false;

		public string userName
		{
			get { return "Local Player"; }
		}

		public string id
		{
			get { return "local"; }
		}

		public bool underage
		{
			get { return false; }
		}

		public bool authenticated
		{
			get { return mAuthenticated; }
		}

		//! @brief Signs in at once and reports success.
		public void Authenticate(Action<bool> inCallback)
		{
			mAuthenticated = true;
			if (inCallback != null)
			{
				inCallback(true);
			}
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private static LocalUser mLocalUser = new LocalUser();

		//! @brief Achievement id to the last progress reported for it (0..100).
		public static readonly Dictionary<string, double> ReportedProgress = new Dictionary<string, double>();

		public static ILocalUser localUser
		{
			get { return mLocalUser; }
		}

		//! @brief Forget the sign-in and every reported progress (a fresh process).
		internal static void Reset()
		{
			mLocalUser = new LocalUser();
			ReportedProgress.Clear();
		}

		//! @brief Keeps the progress for a signed-in user and tells the callback whether it was taken.
		public static void ReportProgress(string inAchievementID, double inProgress, Action<bool> inCallback)
		{
			bool taken = mLocalUser.authenticated;
			if (taken)
			{
				ReportedProgress[inAchievementID] = inProgress;
				Console.Out.WriteLine("Achievement progress: " + inAchievementID + " " + inProgress);
			}
			if (inCallback != null)
			{
				inCallback(taken);
			}
		}

		//! @brief There is no Game Center screen: prints the achievements reported so far instead.
		public static void ShowAchievementsUI()
		{
			Console.Out.WriteLine("Achievements:");
			foreach (KeyValuePair<string, double> entry in ReportedProgress)
			{
				Console.Out.WriteLine("  " + entry.Key + " " + entry.Value);
			}
		}
	}
}
