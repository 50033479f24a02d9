/*
 * A standalone button that plays a rewarded ad and credits 200 coins when the ad completes. Its
 * handlers attach per click and detach when the ad closes.
 */
using UnityEngine;

public class WatchAdsButton : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        GetComponent<tk2dUIItem>().OnClick += WatchAdsButton_OnClick;
	}

    void WatchAdsButton_OnClick()
    {
        FuseSDK.ShowAdForZoneID(UnityAdsTest.ZoneID);

        // Removing before adding keeps exactly one subscription of each handler across repeated
        // clicks.
        FuseSDK.AdWillClose -= FuseSDK_AdWillClose;
        FuseSDK.AdWillClose += FuseSDK_AdWillClose;
        FuseSDK.RewardedAdCompletedWithObject -= FuseSDK_RewardedAdCompletedWithObject;
        FuseSDK.RewardedAdCompletedWithObject += FuseSDK_RewardedAdCompletedWithObject;
        
    }

    void FuseSDK_AdWillClose()
    {
        GA.API.Design.NewEvent("FuseSDK_AdWillClose");
         // Both handlers detach on close, whether or not the reward fired.
         FuseSDK.AdWillClose -= FuseSDK_AdWillClose;
         FuseSDK.RewardedAdCompletedWithObject -= FuseSDK_RewardedAdCompletedWithObject;
    }

    void FuseSDK_RewardedAdCompletedWithObject(FuseMisc.RewardedInfo rewardInfo)
    {
        GA.API.Design.NewEvent("FuseSDK_RewardedAdCompletedWithObject");
        // Grants 200 coins and shows the thanks message with the same amount.
        GlobalGameObject.GGO<BankManager>.Instance.Credit(200);
        GlobalGameObject.GGO<AdWatchThanks>.Instance.PushAdThanks(200);
    }

}
