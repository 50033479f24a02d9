/*
 * After a successful social login, loads friends-only scores for the SocialManager.LeaderboardID
 * board and logs whether loading succeeded.
 */
using UnityEngine;

public class LiveLeaderboard : MonoBehaviour {

	public SocialManager SocialManagerInstance;
	
	private UnityEngine.SocialPlatforms.ILeaderboard _LeaderboardInstance;
	
	/// <summary>
	/// Subscribing in Awake catches a login started from SocialManager.Start, since scene Awakes
	/// run before Starts.
	/// </summary>
	void Awake()
	{
		SocialManagerInstance.OnLoggedIn += OnLoggedIn;
	}
	
	void OnLoggedIn()
	{
		_LeaderboardInstance = Social.CreateLeaderboard();
        _LeaderboardInstance.id = SocialManager.LeaderboardID;
        _LeaderboardInstance.userScope = UnityEngine.SocialPlatforms.UserScope.FriendsOnly;
        _LeaderboardInstance.LoadScores(OnScoresLoaded);
	}
	
	void OnScoresLoaded(bool loaded)
	{
		Debug.Log("LOADED:" + loaded);
	}
}
