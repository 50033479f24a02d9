/*
 * Opens the Google Play leaderboard for the last loaded level when clicked, logging the user in
 * first if needed and showing the board once login succeeds.
 */
using UnityEngine;
using GooglePlayGames;

public class LeaderboardButton : MonoBehaviour {

	float _Time;
	tk2dUIItem _tk2dUIItem;

	bool _Inited;

	float _Delay = 0.5f;
	// Use this for initialization
	void Awake () {
		_Time = 0;
		_tk2dUIItem = GetComponent<tk2dUIItem>();
		_Inited = false;
	}
	

	void OnDestroy(){
		_tk2dUIItem.OnClick -= OnClick;
		if(GlobalGameObject.GGO<SocialManager>.Exists())GlobalGameObject.GGO<SocialManager>.Instance.OnLoggedIn -= OnLoggedIn;
	}

	void Update () {
		_Time += Time.deltaTime;
		// The click handler is attached only after half a second has passed.
		if(_Time > _Delay && !_Inited){
			_Inited = true;
			_tk2dUIItem.OnClick += OnClick;
		}
	}

	void ShowLeaderboard(){
		// The leaderboard ID is looked up by the level's ToString text.
		PlayGamesPlatform.Instance.ShowLeaderboardUI(SocialManager.LeaderboardLookup[GlobalGameObject.GGO<LevelManager>.Instance.LastLoadedLevel.ToString()]);
	}

	void OnLoggedIn(bool success){
		if(success){
			ShowLeaderboard();
		}
	}

	void OnClick () {
		Debug.Log("Show leaderboard");
		if(!Social.localUser.authenticated){
			// Removing before adding keeps repeated clicks from stacking duplicate login handlers.
			GlobalGameObject.GGO<SocialManager>.Instance.OnLoggedIn -= OnLoggedIn;
			GlobalGameObject.GGO<SocialManager>.Instance.OnLoggedIn += OnLoggedIn;
			GlobalGameObject.GGO<SocialManager>.Instance.LogIn();
		}else{
			ShowLeaderboard();
		}
	}

	void OnLoggedIn(){
		ShowLeaderboard();
	}
}
