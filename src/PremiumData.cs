/*
 * ScriptableObject asset that holds the premium store entries in its Data array.
 */
using UnityEngine;

public class PremiumData : CommonScriptableData<Premium> {
}
