/*
 * Button for the remove-ads purchase. It hides itself if the saved purchase flag is set and starts
 * the purchase on click while showing a loader. It hides the loader when billing reports
 * completion, cancellation or failure.
 */
using UnityEngine;

public class RemoveAdsButton : MonoBehaviour
{
	private tk2dUIItem _tk2dUIItem;

	public GameObject Loader;
	public AnimationCurve BlendCurve;
	void Start ()
	{
		_tk2dUIItem = GetComponent<tk2dUIItem>();
		_tk2dUIItem.OnClick += HandleOnClick;
		Unibiller.onPurchaseCancelled += OnPurchaseCancelled;
		Unibiller.onPurchaseFailed += OnPurchaseFailed;
		Unibiller.onPurchaseComplete += OnPurchaseComplete;
		int ads = PlayerPrefs.GetInt("com.valmerio.aerobatical.removeads",0);
		if (ads == 1)
		{
			gameObject.SetActive(false);
		}

		// Sets the press scale to 90 percent of the current scale.
		GetComponent<tk2dUITweenItem>().onDownScale = this.transform.localScale * 0.9f;
	}

	/// <summary>
	/// Unibiller events are static, so the handlers are removed here to stop calls into a destroyed
	/// button.
	/// </summary>
	void OnDestroy()
	{
		Unibiller.onPurchaseCancelled -= OnPurchaseCancelled;
		Unibiller.onPurchaseFailed -= OnPurchaseFailed;
		Unibiller.onPurchaseComplete -= OnPurchaseComplete;
	
	}

	void HandleOnClick ()
	{
		GA.API.Design.NewEvent("RemoveAdsTouchDown");
		Debug.Log("Remove Ads");
		Loader.SetActive(true);
		Unibiller.initiatePurchase("1709301348",string.Empty);
	}

	void OnPurchaseComplete (PurchasableItem obj)
	{
		Loader.SetActive(false);
		// Other completed items only hide the loader, and the button stays visible.
		if (obj.Id == "1709301348")
		{
			this.gameObject.SetActive(false);
		}
	}

	void OnPurchaseCancelled (PurchasableItem obj)
	{
		Loader.SetActive(false);
	}

	void OnPurchaseFailed (PurchasableItem obj)
	{
		Loader.SetActive(false);
	}

}
