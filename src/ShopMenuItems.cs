/*
 * Fills a scrollable shop list from a store-data asset. It instantiates one prefab per entry,
 * stacks the entries downward, and hands each its data. It sizes the scroll area to the total
 * height and reports the entry count to NewTagManager. When an entry reports too few coins, it
 * pushes a popup showing the cost and balance.
 */
using UnityEngine;

public class ShopMenuItems<T> : MonoBehaviour where T : CommonStoreData 
{
    public GameObject Prefab;
    public Transform ContentTransform;
    public tk2dUIScrollableArea ScrollableArea;
    public ScriptableObject StoreData;
    public CommonScriptableData<T> _CastedStoreData;
    public float Margin;
    public float ContentLength;

    public float PortraitScale = 1f;
    public float LandscapeScale = 1f;

    public OrientationListener Orientation;

    public GameObject FailedPurchase;

    public MenuStackManager.Layer Layer;

    private void Awake()
    {
        ContentLength = 0;

        // StoreData must be a CommonScriptableData<T> asset, otherwise this cast throws.
        _CastedStoreData = (CommonScriptableData<T>)StoreData;

        //Create and set item data...
        for (int i = 0; i < _CastedStoreData.Data.Length; i++)
        {
            GameObject goItem = Instantiate(Prefab) as GameObject; 
            goItem.transform.parent = ContentTransform;
            // Entry i sits at y = -Margin × i. With a Margin of 1.5, entries land at 0, -1.5, -3
            // and so on.
            goItem.transform.localPosition = new Vector3(0, -Margin * i, 0);

            //Dirty to set local scale/rotation
            goItem.transform.localScale = Vector3.one;
           
            // Content length sums |Margin| per entry; for example, four entries with a Margin of
            // 1.5 give 6.
            ContentLength += Mathf.Abs(Margin);

            //grab the shop item componenet and set it's data
            goItem.GetComponent<ShopUIItem<T>>().SetData(_CastedStoreData.Data[i]);
            goItem.GetComponent<ShopUIItem<T>>().OnPurchaseFailed += (data) => OnPurchaseFailed(data);
        }

        // Counts are keyed by the asset's name.
        GlobalGameObject.GGO<NewTagManager>.Instance.UpdateTagCount(StoreData.name, _CastedStoreData.Data.Length);

        ScrollableArea.ContentLength = ContentLength;

        if(Orientation != null)
        {
            Orientation.OnOrientationChanged += OnOrientationChanged;
        }
    }

    private void OnOrientationChanged(bool landscape)
    {
        // The visible length is 7.5 in portrait and 3.75 in landscape.
        float scale = !landscape ? 1f : 2f;

        ScrollableArea.ContentLength = ContentLength;
        ScrollableArea.VisibleAreaLength = 7.5f / scale;
    }

    private void OnPurchaseFailed(T data) 
    {
        if(FailedPurchase != null)
        {
            NotEnoughCoinsLayer.PopupData popupData = new NotEnoughCoinsLayer.PopupData();
            popupData.ItemCost = data.Cost;
            // The balance is truncated to int for display in the popup.
            popupData.CurrentCoinCount = (int)GlobalGameObject.GGO<BankManager>.Instance.Balance;

            Layer.RequestMenuPush(FailedPurchase, null, null, popupData);
        }
    }
}
