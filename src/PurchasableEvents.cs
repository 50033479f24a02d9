/*
 * Turns PurchaseManager results into menus. On success it credits coins or enables the coin
 * doubler, depending on the item id, then shows a popup. A failure or cancellation shows the
 * Failed menu, and restored purchases show the Restored menu.
 */
using UnityEngine;

public class PurchasableEvents : MonoBehaviour
{
    public BankManager BankManagerInstance;
    public MenuStackManager.Manager Manager;
    public GameObject Prefab;
    public GameObject Restored;
    public GameObject Failed;

	void Start ()
    {
        GetComponent<PurchaseManager>().OnPurchaseFinished += OnPurchaseFinished;
        GetComponent<PurchaseManager>().OnPurchasesRestored += PurchasableEvents_OnPurchasesRestored;
    }

    void PurchasableEvents_OnPurchasesRestored(bool obj)
    {
        Manager.PushMenu(Restored, null, null, null);
    }


    void OnPurchaseFinished(PurchasableItem i, int success)
    {
        // Code 0 means success. Both 1 (cancelled) and 2 (failed) reach the Failed menu.
        if (success == 0)
        {
            CoinPopupLayer.PopupData popupData = new CoinPopupLayer.PopupData();
            popupData.Message = Language.Get("PURCHASE_SUCCESS");
            // Item ids are compared against the enum member names.
            if (i.Id == Premium.PremiumPurchases.Coins20k.ToString())
            {
                popupData.CoinCount = 20000;
                BankManagerInstance.Credit(new decimal(20000));
            }
            else if (i.Id == Premium.PremiumPurchases.Coins50k.ToString())
            {
                popupData.CoinCount = 50000;
                BankManagerInstance.Credit(new decimal(50000));
            }
            else if (i.Id == Premium.PremiumPurchases.Coins100k.ToString())
            {
                popupData.CoinCount = 100000;
                BankManagerInstance.Credit(new decimal(100000));
            }
            else if (i.Id == Premium.PremiumPurchases.Coins250k.ToString())
            {
                popupData.CoinCount = 250000;
                BankManagerInstance.Credit(new decimal(250000));
            }
            else if (i.Id == Premium.PremiumPurchases.Doubler.ToString())
            {
                // The doubler is stored as a flag plus a CoinMultiplier of 2 in PlayerPrefs.
                PlayerPrefs.SetInt(Premium.PremiumPurchases.Doubler.ToString(), 1);
                PlayerPrefs.SetFloat("CoinMultiplier", 2);
                popupData.CoinMessage = "Coins Doubled";
                BankManagerInstance.StartRun();
            }
            else if (i.Id == "1709301348")
            {
                PlayerPrefs.SetInt(Premium.PremiumPurchases.Doubler.ToString(), 1);
                PlayerPrefs.SetFloat("CoinMultiplier", 2);
                popupData.CoinMessage = "Coins Doubled";
                BankManagerInstance.StartRun();
            }



            // The popup is pushed even for an id that matches no branch; only the success message
            // is then set.
            Manager.PushMenu(Prefab, null, null, popupData);
            // Writes the flags and multiplier to disk so they survive a restart.
            PlayerPrefs.Save();
        }
        else
        {
            Manager.PushMenu(Failed, null, null, null);
        }
    }
}
