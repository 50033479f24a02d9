/*
 * A close button that plays the linked popup's slide-out animation.
 */
using UnityEngine;

public class WatchAdsClose : MonoBehaviour 
{
    public WatchAdPopup Popup;

	// Use this for initialization
	void Start () 
    {
        GetComponent<tk2dUIItem>().OnClick += WatchAdsClose_OnClick;
	}

    void WatchAdsClose_OnClick()
    {
        Popup.Outro();
    }

}
