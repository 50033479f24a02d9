using UnityEngine;

public class SFXOnLoad : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// Applies the stored setting at load, with the same 0.75 scale as the toggle.
		int sfx = PlayerPrefs.GetInt("SFX", 1);
		
		AudioListener.volume = sfx * 0.75f;
	}
}
