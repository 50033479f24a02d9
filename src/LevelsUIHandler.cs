/*
 * Connects a level shop item to LevelManager. Buying stores the unlock flag, equipping loads the
 * level, and the item refreshes after any level finishes loading.
 */
using UnityEngine;

public class LevelsUIHandler : MonoBehaviour
{
    LevelManager _LevelManager;
    LevelUIItem _LevelUIItem;

    void Awake()
    {
        _LevelManager = GlobalGameObject.GGO<LevelManager>.Instance;
        _LevelUIItem = GetComponent<LevelUIItem>();
        _LevelUIItem.OnUIItemEquipped += OnUIItemEquipped;
        _LevelUIItem.OnUIItemPurchased += OnUIItemPurchased;
        _LevelManager.OnLevelLoadedEnd += OnLevelLoadedEnd;
    }

    void OnDestroy()
    {
        if(_LevelManager != null)
        {
            _LevelManager.OnLevelLoadedEnd -= OnLevelLoadedEnd; 
        }
    }

    void OnUIItemPurchased(Level ld)
    {
        // Writes the key that LevelUIItem.Purchased reads.
        PlayerPrefs.SetInt(ld.LevelTypeUnlocked.ToString(), 1);
        PlayerPrefs.Save();
    }

    void OnUIItemEquipped(Level ld)
    {
        // Loading also changes LastLoadedLevel, which LevelUIItem.Equipped compares against.
        _LevelManager.LoadLevel(ld.LevelTypeUnlocked);
	}

    void OnLevelLoadedEnd(LevelManager.Level ld)
    {
        _LevelUIItem.RefreshState();
    }
}
