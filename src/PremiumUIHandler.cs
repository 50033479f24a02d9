/*
 * Handles clicks on a premium shop entry. Real-money items go to the PurchaseManager, keyed by the
 * enum name. The WatchAds entry plays a rewarded ad, and completing that ad credits 200 coins,
 * shows a thanks message and refreshes the entry.
 */
using UnityEngine;

public class PremiumUIHandler : MonoBehaviour 
{
    private PremiumUIItem _PremiumUIItem;

    private void Awake()
    {

        _PremiumUIItem = GetComponent<PremiumUIItem>();
        _PremiumUIItem.OnUIItemPurchased += (pd) => OnUIItemPurchased(pd);
        _PremiumUIItem.OnUIItemEquipped += (pd) => OnUIItemEquipped(pd);
        
    }

    private void FuseSDK_AdAvailabilityResponse(bool isAdAvailable, FuseMisc.FuseError error)
    {

        _PremiumUIItem.RefreshState();
    }

    private void OnUIItemPurchased(Premium pd)
    {
        if (pd.IsPremium)
        {
            // The store ID is the enum value's name, the same key PremiumUIItem uses to look up
            // the price and the owned flag.
            GlobalGameObject.GGO<PurchaseManager>.Instance.PurchaseItem(pd.PremiumTypeUnlocked.ToString());
        }
        else if (pd.PremiumTypeUnlocked == Premium.PremiumPurchases.WatchAds)
        {
            // Handlers are removed before they are added per click, and removed when the ad closes,
            // so each ad show has exactly one pair attached.
            FuseSDK.RewardedAdCompletedWithObject -= FuseSDK_RewardedAdCompletedWithObject;
            FuseSDK.RewardedAdCompletedWithObject += FuseSDK_RewardedAdCompletedWithObject;
            FuseSDK.AdWillClose -= FuseSDK_AdWillClose;
            FuseSDK.AdWillClose += FuseSDK_AdWillClose;
            FuseSDK.ShowAdForZoneID(UnityAdsTest.ZoneID);
        }
    }

    private void FuseSDK_AdWillClose()
    {
        // The handlers detach when the ad closes, whether or not the reward fired.
        FuseSDK.AdWillClose -= FuseSDK_AdWillClose;
        FuseSDK.RewardedAdCompletedWithObject -= FuseSDK_RewardedAdCompletedWithObject;
    }

    private void FuseSDK_RewardedAdCompletedWithObject(FuseMisc.RewardedInfo rewardInfo)
    {
        Debug.Log("ADS: VIDEO COMPLETE : " + rewardInfo);

        GA.API.Design.NewEvent("FuseSDK_RewardedAdCompletedWithObject");
        // The ad reward is a fixed 200 coins, and the thanks message is given the same amount.
        GlobalGameObject.GGO<BankManager>.Instance.Credit(200);
        GlobalGameObject.GGO<AdWatchThanks>.Instance.PushAdThanks(200);

        _PremiumUIItem.RefreshState();
    }

    private void OnUIItemEquipped(Premium pd)
    {
    }

   
}
