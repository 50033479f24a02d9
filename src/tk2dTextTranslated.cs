/*
 * Sets a tk2d text mesh once, at Awake, to the localized string for StringID. It then calls Commit
 * so the change is applied to the mesh.
 */
using UnityEngine;

public class tk2dTextTranslated : MonoBehaviour 
{
    public string StringID;

    public tk2dTextMesh Text;

    private void Awake()
    {
        Text.text = Language.Get(StringID);
        Text.Commit();
    }
}
