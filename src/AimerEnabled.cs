/*
 * Shows or hides this object from the saved AimerEnabled preference, which defaults to shown, and
 * exposes the object through the static Instance field.
 */
using UnityEngine;

public class AimerEnabled : MonoBehaviour {

	public static GameObject Instance;
	void Start () 
	{
		Instance = gameObject;
		int enabled = PlayerPrefs.GetInt("AimerEnabled",1);
		gameObject.SetActive(enabled == 1);
	}
	
}
