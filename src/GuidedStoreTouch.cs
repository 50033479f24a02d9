/*
 * A store hint that is visible only while its trigger item is unbought, every required item is
 * bought, and the bank holds enough coins. It re-checks on every bank change and hides itself when
 * tapped.
 */
using UnityEngine;

public class GuidedStoreTouch : MonoBehaviour
{
    public int RequiredCoins;
    public string TriggerPurchase;
    public string[] RequiredPurchases;
    public tk2dUIItem UIItem;

    protected void Start()
    {
        UIItem.OnClick += UIItem_OnClick;
        Refresh();
        GlobalGameObject.GGO<BankManager>.Instance.OnBankChanged += OnBankChanged;
    }

    void UIItem_OnClick()
    {
        // Hiding is not remembered, so the next bank change reruns Refresh and can show the hint
        // again.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        UIItem.OnClick -= UIItem_OnClick;
        GlobalGameObject.GGO<BankManager>.Instance.OnBankChanged -= OnBankChanged;
    }

    void OnBankChanged(decimal val)
    {
        Refresh();
    }

    void Refresh()
    {
        int purchased = PlayerPrefs.GetInt(TriggerPurchase, 0);
        // Starts at 1, so an empty RequiredPurchases list counts as satisfied. Any required key
        // that is missing or 0 clears it.
        int requiredPurchased = 1;
        for (int i = 0; i < RequiredPurchases.Length; ++i)
        {
            int pPurchased = PlayerPrefs.GetInt(RequiredPurchases[i], 0);
            if (pPurchased == 0)
            {
                requiredPurchased = 0;
            }
        }

        // For example, RequiredCoins 500 with a balance of 400 hides the hint even when all
        // purchases line up.
        if (purchased == 1 || requiredPurchased == 0 || GlobalGameObject.GGO<BankManager>.Instance.Balance < RequiredCoins)
        {
            gameObject.SetActive(false);
        }
        else 
        {
            gameObject.SetActive(true);
        }
    }
}
