/*
 * Shows Blocker while a purchase is in progress and hides it when the purchase ends.
 */
using UnityEngine;

public class PurchaseListener : MonoBehaviour
{
    public GameObject Blocker;

	// Use this for initialization
	void Start ()
    {
        GetComponent<PurchaseManager>().OnPurchaseStart += OnPurchaseStart;
        GetComponent<PurchaseManager>().OnPurchaseFinished += OnPurchaseFinished;
    }

    void OnPurchaseStart(string id)
    {
        Blocker.SetActive(true);
    }

    void OnPurchaseFinished(PurchasableItem i, int success)
    {
        // Hidden whatever the result code is.
        Blocker.SetActive(false);
    }
    // 0 = Success
    // 1 = Cancelled
    // 2 = Failed
}
