/*
 * The base class for one shop entry. It shows an entry's image, cost, name and description, and
 * switches among three button states: buy, equip and active. Subclasses decide the state by
 * overriding Purchased and Equipped, which RefreshState checks in that priority. A buy click
 * checks the bank balance, then raises events, plays a sound, logs analytics and finally debits
 * the cost. Other scripts react through the public Action fields.
 */
using System;
using UnityEngine;

using TMPro;

public class ShopUIItem<T> : MonoBehaviour where T : CommonStoreData
{
    public tk2dSprite Sprite;
    public tk2dUIItem EquipButton;
    public tk2dUIItem PurchaseButton;
    public tk2dUIItem ActiveButton;

    protected T _Data;

    protected CurrencyTextAlign _Align;

    /// <summary>
    /// These are raised with the entry's data; all of them are optional and null-checked before
    /// use.
    /// </summary>
    public Action<T> OnUIItemSetData;
    public Action<T> OnUIItemPurchased;
    public Action<T> OnUIItemEquipped;
    public Action<T> OnPurchaseFailed;

    private BankManager _Bank;

    public TextMeshPro TMPName;
    public TextMeshPro TMPDescription;


    public AudioClip ChaChing;
    public GuidedStoreTouch[] GuidedTouch;

    protected virtual void Awake()
    {
        _Bank = GlobalGameObject.GGO<BankManager>.Instance;

        _Align = GetComponent<CurrencyTextAlign>();

        EquipButton.OnClick += EquipButton_OnClick;
        PurchaseButton.OnClick += PurchaseButton_OnClick;


        // Shows the buy state until SetData calls RefreshState with real data.
        InitialState();
    }

    private void PurchaseButton_OnClick()
    {

        decimal fPrice = _Data.Cost;

        // Allowed when the balance is at least the cost. For example, a cost of 100 passes with a
        // balance of exactly 100.
        if(_Bank.Balance >= fPrice)
        {
            if(Purchased())
            {
                PurchaseState();
            }

            if(OnUIItemPurchased != null)
            {
                // Listeners run before the debit below, so during the call they still see the
                // pre-purchase balance.
                OnUIItemPurchased.Invoke(_Data);
            }

            if(ChaChing != null)
            {
                tk2dUIAudioManager.Instance.Play(ChaChing);
            }
            
            GA.API.Design.NewEvent(_Data.Name + " Purchased");

            // Purchased is checked again because the listeners may have just marked the item
            // owned. If so, the item equips automatically.
            if(Purchased())
                EquipButton_OnClick();
            
            _Bank.Debit(fPrice);

        }
        else
        {
            if(OnPurchaseFailed != null)
            {
                OnPurchaseFailed.Invoke(_Data);
            }
        }
    }

    private void EquipButton_OnClick()
    {
        EquipState();

        
        if(OnUIItemEquipped != null)
        {
            OnUIItemEquipped.Invoke(_Data);
        }
    }

    public virtual void SetData(T ld)
    {
        // Assigned first, because RefreshState below calls overrides of Purchased and Equipped
        // that read _Data.
        _Data = ld;

        Sprite.SetSprite(ld.ImageName);

        if(_Align != null)
        {
            // A zero cost shows the localized free label and hides the coin icon instead of
            // showing a number.
            if(ld.Cost > 0)
            {
                _Align.WriteText(ld.Cost);
            }
            else
            {
                string strFree = Language.Get("PURCHASE_FREE");
                _Align.WriteText(strFree);
                _Align.CoinIcon.SetActive(false);
            }
        }

        RefreshState();

        // Name and Description hold string IDs, which are localized here. An empty ID clears the
        // text.
        if(!string.IsNullOrEmpty(ld.Name))
        {
            TMPName.text = Language.Get(ld.Name);
        }
        else
        {
            TMPName.text = string.Empty;
        }

        if(!string.IsNullOrEmpty(ld.Description))
        {
            TMPDescription.text = Language.Get(ld.Description);
        }
        else
        {
            TMPDescription.text = string.Empty;
        }


        if(OnUIItemSetData != null)
        {

            OnUIItemSetData.Invoke(_Data);
        }
    }

    //States...

    public void EquipState()
    {
        // Active state: both action buttons hidden. ActiveButton is optional on the prefab.
        PurchaseButton.gameObject.SetActive(false);
        EquipButton.gameObject.SetActive(false);
        if(ActiveButton != null)
            ActiveButton.gameObject.SetActive(true);
    }

    public void PurchaseState()
    {
        PurchaseButton.gameObject.SetActive(false);
        EquipButton.gameObject.SetActive(true);
        if(ActiveButton != null)
            ActiveButton.gameObject.SetActive(false);
    }

    public void InitialState()
    {
        PurchaseButton.gameObject.SetActive(true);
        EquipButton.gameObject.SetActive(false);
        if(ActiveButton != null)
            ActiveButton.gameObject.SetActive(false);
    }

    public virtual bool Equipped()
    {
        return false;
    }

    public virtual bool Purchased()
    {
        return false;
    }

    public void RefreshState()
    {

        // Equipped takes priority over purchased. With the base overrides both false, every entry
        // stays in the buy state.
        if(Equipped())
        {
            EquipState();
        }
        else if(Purchased())
        {
            PurchaseState();
        }
        else
        {
            InitialState();
        }
    }
}
