/*
 * ScriptableObject asset that holds the level store entries in its Data array.
 */
using UnityEngine;

public class LevelsData : CommonScriptableData<Level> {
}
