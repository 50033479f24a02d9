/*
 * Sets a TextMeshPro text once, at Awake, to the localized string for StringID. Later language
 * changes are not picked up.
 */
using TMPro;
using UnityEngine;

public class TMPTranslated : MonoBehaviour 
{
    public string StringID;

    public TextMeshPro Text;

    private void Awake()
    {
        Text.text = Language.Get(StringID);
    }
}
