/*
 * Store entry that unlocks the LevelManager.Level named in LevelTypeUnlocked.
 */
using UnityEngine;

[System.Serializable]
public class Level: CommonStoreData { 
	public LevelManager.Level LevelTypeUnlocked;
}
