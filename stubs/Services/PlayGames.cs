// Stand-in for the Google Play Games plug-in: Activate makes a new, signed-out platform the active one (the engine's local one underneath); the leaderboard UI is printed.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		public static bool DebugLogEnabled;
		static PlayGamesPlatform _Instance;
		public static PlayGamesPlatform Instance => _Instance ??= new PlayGamesPlatform();

		public static PlayGamesPlatform Activate()
		{
			Social.Active = _Instance = new PlayGamesPlatform();
			if (DebugLogEnabled) Debug.Log("Play Games: activated");
			return Instance;
		}

		public void ShowLeaderboardUI(string leaderboardId) => Debug.Log("Play Games: showing leaderboard " + leaderboardId);
	}
}
