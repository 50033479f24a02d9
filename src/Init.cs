/*
 * Runs the startup sequence. It matches the frame rate to the display, disables multitouch,
 * reports analytics events, initialises billing, Facebook and recording settings, and stores a
 * first login time. It then loads the last loaded level and, once that finishes, enables every
 * autorotation direction.
 */
using UnityEngine;
using System;

public class Init : MonoBehaviour
{
	public AudioListener AudioListenerInstance;
	void Awake ()
	{
	}
	

	void Start()
	{
		 Application.targetFrameRate = Screen.currentResolution.refreshRate;
		Input.multiTouchEnabled = false;
		GA.API.Design.NewEvent("Start");

		// A missing Version key (-1) marks a first launch. Writing 1 afterwards keeps later
		// launches from reporting NewUser again.
		int Version = PlayerPrefs.GetInt("Version",-1);
		switch (Version)
		{
			case -1: GA.API.Design.NewEvent("NewUser");break;
		}
		Version = 1;
		PlayerPrefs.SetInt("Version",Version);

		Unibiller.onBillerReady += OnInitialised;
		Unibiller.Initialise();

		// The empty catch keeps a Facebook init exception from stopping the rest of Start.
		try
		{     
			FB.Init(OnFacebookInitComplete);
		}
		catch
		{
		
		}
		finally
		{
			object[] waste = new object[1024];
			
			for (int i = 0; i < 1024; i++) 
			{
				waste [i] = new byte[1024];
			}
			waste = null;
		}
		// Written only once, so it keeps the first launch time as DateTime ticks.
		if (!PlayerPrefs.HasKey("loginTime"))
			PlayerPrefs.SetString("loginTime", System.DateTime.Now.Ticks.ToString());
		
		Everyplay.SetTargetFPS(30);
		Everyplay.SetMaxRecordingMinutesLength(1);
		Camera.main.transparencySortMode = TransparencySortMode.Orthographic; 

		// Subscribes before LoadLevel so the handler is already in place when the level reports
		// completion.
		GlobalGameObject.GGO<LevelManager>.Instance.OnLevelLoadedEnd += OnLevelLoadedEnd;
		GlobalGameObject.GGO<LevelManager>.Instance.LoadLevel(GlobalGameObject.GGO<LevelManager>.Instance.LastLoadedLevel);
		
	}
	void OnInitialised(UnibillState result)
    {
        Debug.Log(result);
    }
	void OnFacebookInitComplete()
	{
	}

	void OnLevelLoadedEnd(LevelManager.Level id)
	{
		// Unsubscribes at once so this handler runs only for the first level load.
		GlobalGameObject.GGO<LevelManager>.Instance.OnLevelLoadedEnd -= OnLevelLoadedEnd;
		
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;
		// Picks the device's portrait orientation first, then hands over to AutoRotation.
		if (Input.deviceOrientation == DeviceOrientation.Portrait)
			Screen.orientation = ScreenOrientation.Portrait;
		else if (Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
			Screen.orientation = ScreenOrientation.PortraitUpsideDown;
		Screen.orientation = ScreenOrientation.AutoRotation;
		
		
		
	}
}
