/*
 * Turns Unibiller callbacks into three events. Completion, failure and cancellation all become
 * OnPurchaseFinished, with code 0, 2 or 1. PurchaseItem raises OnPurchaseStart before asking
 * Unibiller to buy, so listeners can react before the store responds. Each raise is null-checked
 * because an event may have no subscribers.
 */
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    public event System.Action<string> OnPurchaseStart;

    // 0 = Success
    // 1 = Cancelled
    // 2 = Failed
    public event System.Action<PurchasableItem, int> OnPurchaseFinished;
    public event System.Action<bool> OnPurchasesRestored;

    void Start()
    {
        Unibiller.onPurchaseCompleteEvent += Unibiller_onPurchaseCompleteEvent;
        Unibiller.onPurchaseFailed += Unibiller_onPurchaseFailed;
        Unibiller.onPurchaseCancelled += Unibiller_onPurchaseCancelled;
        Unibiller.onTransactionsRestored += Unibiller_onTransactionsRestored;
    }

    void Unibiller_onTransactionsRestored(bool obj)
    {
        if (OnPurchasesRestored != null)
            OnPurchasesRestored(obj);
    }
	
	void Unibiller_onPurchaseCancelled(PurchasableItem obj)
	{
        if (OnPurchaseFinished != null)
            OnPurchaseFinished(obj, 1);
	}
	
	void Unibiller_onPurchaseFailed (PurchasableItem obj)
	{
        if (OnPurchaseFinished != null)
            OnPurchaseFinished(obj, 2);
	}
	
	void Unibiller_onPurchaseCompleteEvent (PurchaseEvent obj)
	{

        if (OnPurchaseFinished != null)
        {
            OnPurchaseFinished(obj.PurchasedItem, 0);
        }
	}

    public void PurchaseItem(string item)
    {
        if (OnPurchaseStart != null)
            OnPurchaseStart(item);

        // The second argument is passed as an empty string.
        Unibiller.initiatePurchase(item, string.Empty);
    }
}
