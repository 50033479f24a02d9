/*
 * Store entry that unlocks the SetPower.PowerType named in PowerTypeUnlocked.
 */
using UnityEngine;

[System.Serializable]
public class Power : CommonStoreData {
	public SetPower.PowerType PowerTypeUnlocked;
}
