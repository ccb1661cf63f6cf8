// Stand-in for the Unity engine's Social API: no sign-in service is here, so sign-in and achievement progress answer
// false and the achievement and leaderboard screens are printed instead of shown.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
		}

		public static ILocalUser localUser { get; } = new LocalUser();
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
		public static void ShowAchievementsUI() { Debug.Log("Social: the achievements screen would show here"); }
		public static void ShowLeaderboardUI() { Debug.Log("Social: the leaderboard screen would show here"); }
	}
}
