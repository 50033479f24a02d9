/*
 * Gates a sponsored ad at the end of each game run by elapsed time. Awake hooks the game's EndRun
 * and Reset events and picks the zone for the platform. When a run ends, SkipShow is off, the ad
 * time has passed and FuseSDK reports an ad, EndRun shows the SponsoredAd panel and starts
 * _ShowAd. That coroutine waits for a click on UpsellAd, then asks FuseSDK to show the zone's ad
 * and hides the panel. OnApplicationPause shortens the wait on resume.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnityAdsTest : MonoBehaviour
{
	public	Game			GameInstance;

    private float           _NextAdTime;
    private const float     REFRESH_TIME = 35.0f;

    public  float           AdShowTime      = 240.0f;   //  from loading of app till the ad may be shown
    public  float           ResumeAdShow    = 60.0f;    //  if coming back into an app after AdShowTime, ad may be shown again after this long
    public bool              TestMode;

    public  GameObject      SponsoredAd;

    [TextArea] public string   AndroidID = string.Empty;
    [TextArea] public string   iosID     = string.Empty;
    public  tk2dTextMesh    SponseredAdText;
    public  static string     ZoneID = "YOUR_ZONE_ID";

    private bool            _ShowingAd;
    public  bool            SkipShow = true;

    public tk2dUIItem  UpsellAd;

    private float           _LastRefresh;

    public  GameObject      CloseButton;

    void Awake()
    {
		GameInstance.EndRun    += EndRun;
		GameInstance.Reset     += Reset;
        // Holds the earliest time an ad may show. With AdShowTime 240, no
        // ad appears before 240 seconds after Awake, nor within 240 seconds of an offered one.
        _NextAdTime     = Time.time + AdShowTime;
        // ZoneID is static, so each instance's Awake overwrites it; every platform other than
        // iPhone uses AndroidID.
        ZoneID          = Application.platform == RuntimePlatform.IPhonePlayer ? iosID : AndroidID;
    }

	void OnDestroy()
	{
		GameInstance.EndRun -= EndRun;
		GameInstance.Reset -= Reset;
		FuseSDK.RewardedAdCompletedWithObject -= FuseSDK_RewardedAdCompletedWithObject;
	}

    void OnApplicationPause( bool paused )
    {
        if ( !paused && !_ShowingAd )
        {
            Debug.Log( "OnApplicationPause" );
            // On resume the wait is pulled AdShowTime earlier, but never below ResumeAdShow: at
            // time 100 with _NextAdTime 340, it drops to 100, the gap 0 is under 60, so it becomes
            // 160.
            _NextAdTime -= AdShowTime;
            if ( _NextAdTime - Time.time < ResumeAdShow )
            {
                _NextAdTime = Time.time + ResumeAdShow;
            }
        }
    }

    private System.Collections.IEnumerator _ShowAd()
    {
        CloseButton.SetActive( true );
        bool clicked = false;
        System.Action onClick = ()=>{ clicked = true; };
        // Clicks only count after this half-second delay.
        yield return new WaitForSeconds( 0.5f );
        UpsellAd.OnClick += onClick;
        while ( !clicked )
        {
            yield return new WaitForFixedUpdate();
        }
        UpsellAd.OnClick -= onClick;
        _ShowingAd = true;
        // Removing before adding keeps the handler registered once across repeated runs.
        FuseSDK.RewardedAdCompletedWithObject -= FuseSDK_RewardedAdCompletedWithObject;
        FuseSDK.RewardedAdCompletedWithObject += FuseSDK_RewardedAdCompletedWithObject;
        FuseSDK.ShowAdForZoneID( ZoneID );
        SponsoredAd.SetActive( false );
        CloseButton.SetActive( false );
        yield return 0;
    }

    void FuseSDK_RewardedAdCompletedWithObject( FuseMisc.RewardedInfo rewardInfo )
    {
    }

    void EndRun( Game.RunData runData )
    {
        
        // SkipShow defaults to true, so no ad runs until it is cleared.
        if ( gameObject.activeSelf && !SkipShow )
        {
            Debug.Log( _NextAdTime  - Time.time );
			float time = Time.time;
			if ( _NextAdTime < time )
			{
				GA.API.Design.NewEvent( "UnityAdsShow" );
	            Debug.Log( "UnityAdsShow" );
				if( FuseSDK.IsAdAvailableForZoneID( ZoneID ) )
				{
					// The timer moves only when an ad is available, so an unavailable zone is
					// retried at the next run end.
					_NextAdTime = time + AdShowTime;
					SponsoredAd.SetActive( true );
					StartCoroutine( _ShowAd() );
				}
			}
		}
    }

	void Reset()
	{
	}
}
