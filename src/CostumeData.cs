/*
 * ScriptableObject asset that holds the costume store entries in its Data array.
 */
using UnityEngine;

public class CostumeData : CommonScriptableData<Costume> {
}
