/*
 * Shows the player's FTID on this object's TextMeshPro once at Start, but only if FTIDManager
 * already has a valid ID; later registration does not update it.
 */
using TMPro;
using UnityEngine;

public class WriteFTID : MonoBehaviour 
{
    private FTIDManager _Manager;
    private TextMeshPro _Text;

	// Use this for initialization
	void Start () 
	{
        _Text = GetComponent<TextMeshPro>();
        _Manager = GlobalGameObject.GGO<FTIDManager>.Instance;

        if (_Manager.ID>=0)
        {
            _Text.text = string.Format("FTID: {0}", _Manager.FTID);
            // This rebuilds the text mesh right away instead of waiting for TextMeshPro's own
            // update.
            _Text.ForceMeshUpdate();
        }
	}

}
