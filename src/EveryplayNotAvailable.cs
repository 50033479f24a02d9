/*
 * Replaces the label text with the localized StringID string when Everyplay or its recording is
 * not supported; otherwise the existing text stays.
 */
using TMPro;
using UnityEngine;

public class EveryplayNotAvailable:MonoBehaviour 
{

    public TextMeshPro Text;
    public string StringID;




	// Use this for initialization
    void Start () 
	{

		if (!Everyplay.IsSupported() || !Everyplay.IsRecordingSupported())
		{
            Text.text = Language.Get(StringID);
		}
	
	}
	
}
