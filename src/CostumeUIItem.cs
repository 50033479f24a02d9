/*
 * Costume shop item state, read from PlayerPrefs. A costume counts as equipped when the saved skin
 * or trail name matches its type, and as purchased when its unlock flag is 1.
 */
using UnityEngine;

public class CostumeUIItem : ShopUIItem<Costume>
{
    public override bool Equipped()
    {
        string unlockName = _Data.CostumeTypeUnlocked.ToString();
        string equippedName = string.Empty;
        // Skin and trail are saved under separate keys, so each costume is compared only against
        // its own slot.
        if(_Data.ModType == Costume.CostumeModType.Skin)
        {
            equippedName = PlayerPrefs.GetString("Skin");
        }
        else if(_Data.ModType == Costume.CostumeModType.Trail)
        {
            equippedName = PlayerPrefs.GetString("Trail");
        }

        return (equippedName == unlockName);
    }

    public override bool Purchased()
    {
        int unlocked = PlayerPrefs.GetInt(_Data.CostumeTypeUnlocked.ToString(), 0);
        return (unlocked == 1);
    }
}
