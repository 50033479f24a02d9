/*
 * Seeds the random generator from the clock, chooses the tk2d asset platform from the screen size,
 * and activates Google Play Games and TwitterCombo.
 */
using UnityEngine;
using Prime31;


public class InitTK2D : MonoBehaviour {
	
	public float OneXHeight = 1024;
	void Awake () 
	{
		UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
	}
	
	void Start ()
	{
		float max = Screen.height;
		if (Screen.width > Screen.height)
		{
			max = Screen.width;
		}

		// Divides the larger screen side by OneXHeight. A side of 2048 gives 2.0 and selects 2x,
		// while 1536 gives exactly 1.5 and stays 1x.
		float DetectedRatio = max / OneXHeight;
		

		if (DetectedRatio > 1.5f)
		{
			tk2dSystem.CurrentPlatform = "2x";
		}
		else 
		{
			tk2dSystem.CurrentPlatform = "1x";
		}


		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		Debug.Log("Initialize");
		
		TwitterCombo.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
	}
	
}
