/*
 * A shop entry for premium purchases. Owned state is read from PlayerPrefs under the enum name,
 * where 1 means bought. Real-money entries show the local store price instead of a coin cost. The
 * WatchAds entry relabels its buttons. When a purchase finishes, the entry refreshes its buttons.
 */
using UnityEngine;

using TMPro;

public class PremiumUIItem : ShopUIItem<Premium>
{
    protected override void Awake()
    {
        base.Awake();
        GlobalGameObject.GGO<PurchaseManager>.Instance.OnPurchaseFinished += Instance_OnPurchaseFinished;
    }

    void OnDestroy() 
    {
        // Skips unsubscribing when the PurchaseManager no longer exists.
        if(GlobalGameObject.GGO<PurchaseManager>.Exists())
        {
            GlobalGameObject.GGO<PurchaseManager>.Instance.OnPurchaseFinished -= Instance_OnPurchaseFinished;
        }
    }

    void Instance_OnPurchaseFinished(PurchasableItem arg1, int arg2)
    {
        // Refreshes only when the second argument is 0. Other values leave the buttons unchanged.
        if(arg2 == 0)
        {
            RefreshState();
        }
    }

    public override bool Equipped()
    {
        // The ad entry and consumables never show as equipped, so they can be used repeatedly.
        if(_Data.PremiumTypeUnlocked == Premium.PremiumPurchases.WatchAds)
            return false;
       
        if(_Data.Consumable)
            return false;

        // Any other item counts as equipped as soon as it is owned, so a bought non-consumable
        // goes straight to the active state.
        int iPurchased = PlayerPrefs.GetInt(_Data.PremiumTypeUnlocked.ToString(), 0); 
        return iPurchased == 1;
    }

    public override bool Purchased()
    {
        int iPurchased = PlayerPrefs.GetInt(_Data.PremiumTypeUnlocked.ToString(), 0); 
        return iPurchased == 1;
    }

    public override void SetData(Premium ld)
    {
        base.SetData(ld);

        if(ld.IsPremium)
        {
            // Real-money items hide the coin icon that the base class may have shown with the
            // cost.
            _Align.CoinIcon.SetActive(false);

            PurchasableItem item = Unibiller.GetPurchasableItemById(ld.PremiumTypeUnlocked.ToString());

            decimal price = item.priceInLocalCurrency;
            string isoString = item.isoCurrencySymbol;

            // Two decimals, then the currency code; for example, a price of 0.99 with code USD
            // shows "0.99 USD".
            string priceString = string.Format("{0:0.00} {1}", price, isoString);
            _Align.WriteText(priceString);
        }
        else if(ld.PremiumTypeUnlocked == Premium.PremiumPurchases.WatchAds)
        {
            TextMeshPro[] aTexts = gameObject.GetComponentsInChildren<TextMeshPro>();

            for (int i = 0; i < aTexts.Length; i++)
            {
                // Compares against the localized strings, so any label currently showing buy,
                // equip or active text is replaced with the ad prompt.
                if(aTexts[i].text == Language.Get("BUY") 
                    || aTexts[i].text == Language.Get("EQUIP") 
                        || aTexts[i].text == Language.Get("ACTIVE"))
                {
                    aTexts[i].text = Language.Get("ADS_GO");
                }
            }
        }
    }
    
}
