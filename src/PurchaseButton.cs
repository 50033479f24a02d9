/*
 * A button that closes its menu layer and then asks the PurchaseManager to buy the item named by
 * PurchaseID.
 */
using UnityEngine;

public class PurchaseButton : MonoBehaviour
{
    public string PurchaseID;       

    public MenuStackManager.Layer Layer;

    private void Start()
    {
        GetComponent<tk2dUIItem>().OnClick += PurchaseButton_OnClick;
    }

    private void PurchaseButton_OnClick()
    {
        Layer.RequestPop();
        GlobalGameObject.GGO<PurchaseManager>.Instance.PurchaseItem(PurchaseID);
    }
}
