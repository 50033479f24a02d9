/*
 * Connects a costume shop item to the scene's leaf. Buying records the unlock in PlayerPrefs,
 * equipping asks the leaf to load the costume, and the item refreshes once the costume has loaded.
 */
using UnityEngine;

public class CostumeUIHandler : MonoBehaviour
{
    CostumeUIItem _CostumeUIItem;
    LeafCostume LeafCostumeInstance;

    void Awake()
    {
        _CostumeUIItem = GetComponent<CostumeUIItem>();
        _CostumeUIItem.OnUIItemPurchased += OnUIItemPurchased;
        _CostumeUIItem.OnUIItemEquipped += OnUIItemEquipped;
        // Requires a scene object named "Leaf" that has a LeafCostume component.
        LeafCostumeInstance = GameObject.Find("Leaf").GetComponent<LeafCostume>();
        LeafCostumeInstance.OnCostumeLoaded += OnCostumeLoaded;
    }

    void OnDestroy()
    {
        LeafCostumeInstance.OnCostumeLoaded -= OnCostumeLoaded;
    }

    void OnUIItemPurchased(Costume pd)
    {
        // Stores 1 under the costume type name, which is the key CostumeUIItem.Purchased reads.
        PlayerPrefs.SetInt(pd.CostumeTypeUnlocked.ToString(), 1);
        PlayerPrefs.Save();
    }

    void OnUIItemEquipped(Costume pd)
    {
        LeafCostumeInstance.LoadCostume(pd);
    }

    void OnCostumeLoaded(Costume c)
    {
        _CostumeUIItem.RefreshState();
    }
}
