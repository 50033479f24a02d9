/*
 * When a run ends and the local user is signed in through Unity's Social API, reports the run's
 * distance, cast to long, to the leaderboard looked up from the last loaded level's string form;
 * OnSubmitScore only logs the outcome.
 */
using UnityEngine;

public class PostScore : MonoBehaviour
{


	private const string SampleLeaderboardGameCenterCategory = "Highscore";

	public Game GameInstance;

	private bool submitScoreNatively = true;

	// Use this for initialization
	void Start ()
	{
		GameInstance.EndRun += EndRun;
	}

	void OnSubmitScore(bool success)
	{
		Debug.Log("Score submit "+success);
	}

	void EndRun(Game.RunData runData)
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportScore((long)runData.Distance, SocialManager.LeaderboardLookup[GlobalGameObject.GGO<LevelManager>.Instance.LastLoadedLevel.ToString()], OnSubmitScore);
		}
	}
}
