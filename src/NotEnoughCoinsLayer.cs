/*
 * A popup shown when coins fall short. It shows the local price of the 100k coin pack, then picks
 * the smallest coin pack that covers the shortfall and points the purchase button at it.
 */
using UnityEngine;
using TMPro;

public class NotEnoughCoinsLayer : MenuStackManager.Layer
{
    public class PopupData
    {
        public int CurrentCoinCount;
        public int ItemCost;
    }

    public TMPro.TextMeshPro Needed;
    public TMPro.TextMeshPro NeededPrice;
    public PurchaseButton NeededPurchaseButton;

    public TMPro.TextMeshPro BestPrice;

    public override void Init(object data)
    {
        var uiData = data as PopupData;

        // Filled in whatever the data, so the best-price text appears even without PopupData.
        var local = Unibiller.GetPurchasableItemById("Coins100k");
        decimal price = local.priceInLocalCurrency;
        string currency = local.isoCurrencySymbol;
        // Formats the price with two decimals, followed by the ISO currency code.
        string priceText = string.Format("{0:0.00} {1}", price, currency);
        BestPrice.text = priceText;

        if (uiData != null)
        {
            // The shortfall. For example, a cost of 30000 with 5000 held gives 25000.
            int amount = uiData.ItemCost - uiData.CurrentCoinCount;
            int[] prices = new int[] { 20000, 50000, 100000, 250000};
            string[] ids = new string[] { "Coins20k", "Coins50k", "Coins100k", "Coins250k" };
            
            for(int i = 0;i < prices.Length;++i)
            {
                // Prices are in ascending order, so the first fit is the smallest pack. For
                // example, 25000 picks 50000 and "Coins50k". A shortfall of 0 or less picks the
                // 20000 pack. Above 250000 nothing matches and the needed fields keep their
                // previous contents.
                if(amount <= prices[i])
                {
                    Needed.text = prices[i].ToString("#,##0");
                    string id = ids[i];

                    var item = Unibiller.GetPurchasableItemById(id);
                    price = item.priceInLocalCurrency;
                    currency = item.isoCurrencySymbol;
                    priceText = string.Format("{0:0.00} {1}", price, currency);
                    NeededPrice.text = priceText;

                    NeededPurchaseButton.PurchaseID = id;
                    break;
                }
            }
        }

        base.Init(data);
    }
}
