/*
 * Handles social-platform login and holds the leaderboard and achievement IDs. Awake builds the
 * static lookup tables once, and they stay across later instances because of the null checks.
 * Start either logs in automatically or shows the login window on first launch. A successful
 * authentication raises OnLoggedIn and turns on auto-login for later launches.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialManager : MonoBehaviour {

	public GameObject SocialLogin;
	
	public static string LeaderboardID = "YOUR_LEADERBOARD_ID_FOREST";
	public static string LeaderboardIDDune = "YOUR_LEADERBOARD_ID_DUNE";
	public static string LeaderboardIDForestHoops = "YOUR_LEADERBOARD_ID_FOREST_HOOPS";
	public static string LeaderboardIDDuneHoops = "YOUR_LEADERBOARD_ID_DUNE_HOOPS";
	
	public static string Bonus500 = "YOUR_ACHIEVEMENT_ID_500";
	public static string Bonus1500 = "YOUR_ACHIEVEMENT_ID_1500";
	public static string Bonus2500 = "YOUR_ACHIEVEMENT_ID_2500";
	
	
	public static Dictionary<string, string> AchievementLookup = null;
	public static Dictionary<string, string> LeaderboardLookup = null;
	
	public System.Action OnLoggedIn = null;
	
	void Awake()
	{
		if(AchievementLookup == null)
		{
			AchievementLookup = new Dictionary<string, string>();
			// Keys are the score thresholds as strings, for example "500".
			AchievementLookup[500+""] = Bonus500;
			AchievementLookup[1500+""] = Bonus1500;
			AchievementLookup[2500+""] = Bonus2500;
		}
		if(LeaderboardLookup == null)
		{
			LeaderboardLookup = new Dictionary<string, string>();
			LeaderboardLookup["Forest"] = LeaderboardID;
			LeaderboardLookup["Dune"] = LeaderboardIDDune;
			LeaderboardLookup["ForestHoops"] = LeaderboardIDForestHoops;
			LeaderboardLookup["DuneHoops"] = LeaderboardIDDuneHoops;
		}
	}
	
	void Start()
	{
		// AutoLogin becomes 1 only after a successful login. Because FirstLogin is cleared on the
		// first launch, a player who never logs in sees the window only once.
		int autoLogin = PlayerPrefs.GetInt("AutoLogin",0);
		if(autoLogin == 1)
		{
			LogIn();
		}
		else
		{
			int firstLogin = PlayerPrefs.GetInt("FirstLogin", 1);
			
			if(firstLogin == 1)
			{
				PlayerPrefs.SetInt("FirstLogin", 0);
				SocialLogin.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// A failed login changes nothing, so AutoLogin keeps its value.
	/// </summary>
	void OnAuthenticated(bool success)
	{
		if(success)
		{
			if(OnLoggedIn != null)
				OnLoggedIn();
			
			PlayerPrefs.SetInt("AutoLogin", 1);
		}
	}
	
	public void LogIn()
	{
		Social.localUser.Authenticate(OnAuthenticated);
	}
}
