using UnityEngine;

public class CostumeUIItem : ShopUIItem<Costume>
{
    /// <summary>
    /// Equipped when the saved "Skin" or "Trail" name, chosen by ModType, equals this costume's
    /// unlock name; any other ModType always reads as not equipped.
    /// </summary>
    public override bool Equipped()
    {
        string skinName = _Data.CostumeTypeUnlocked.ToString();
        string costumeName = string.Empty;
        if(_Data.ModType == Costume.CostumeModType.Skin)
        {
            costumeName = PlayerPrefs.GetString("Skin");
        }
        else if(_Data.ModType == Costume.CostumeModType.Trail)
        {
            costumeName = PlayerPrefs.GetString("Trail");
        }

        return (costumeName == skinName);
    }

    public override bool Purchased()
    {
        // Bought means the key named after the costume is exactly 1; CostumeUIHandler writes it.
        int unlocked = PlayerPrefs.GetInt(_Data.CostumeTypeUnlocked.ToString(), 0);
        return (unlocked == 1);
    }
}
