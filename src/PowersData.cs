/*
 * ScriptableObject asset that holds the power store entries in its Data array.
 */
using UnityEngine;

public class PowersData : CommonScriptableData<Power> {

}
