/*
 * Removes the ad objects and zeroes the camera anchor offsets. This happens at Start when the
 * stored flag is set, or when purchase of the matching item completes; that purchase also stores
 * the flag, sends a GA.API design event and collects LightningKey.
 */
using UnityEngine;

public class OnAdsPurchased : MonoBehaviour
{
    public GameObject[] Ads;
    public tk2dCameraAnchor[] CameraAnchor;
    public Key LightningKey;

    void Start ()
    {
        Unibiller.onPurchaseComplete += OnPurchaseComplete;

        // A value of 1 is written by OnPurchaseComplete, so removal persists across sessions.
        int adState = PlayerPrefs.GetInt("com.valmerio.aerobatical.removeads", 0);
        if (adState == 1)
        {
            RemoveAds();
        }
    }

    void RemoveAds()
    {
        for (int i = Ads.Length - 1; i >= 0; i--)
        {
            Debug.Log("DESTROY");
            Destroy(Ads[i]);
        }

        for (int i = 0; i < CameraAnchor.Length; i++)
        {
            // Anchored UI goes back to zero pixel offset once the ads are destroyed.
            CameraAnchor[i].AnchorOffsetPixels = new Vector2(0, 0);
        }
    }

    void OnPurchaseComplete(PurchasableItem obj)
    {
        if (obj.Id == "1709301348")
        {
            GA.API.Design.NewEvent("OnPurchaseCompleteRemoveAds");
            PlayerPrefs.SetInt("com.valmerio.aerobatical.removeads", 1);
            RemoveAds();
            LightningKey.Collect();
        }
    }
}
