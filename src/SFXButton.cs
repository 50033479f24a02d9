/*
 * Toggles sound effects on click: flips the stored SFX preference between 1 and 0, shows the
 * matching icon and sets the listener volume to 0.75 or 0. Start reads the preference, defaulting
 * to 1, to show the right icon.
 */
using UnityEngine;

public class SFXButton : MonoBehaviour
{

	public GameObject SoundOn;
	public GameObject SoundOff;

	// Use this for initialization
	void Start ()
	{
		GetComponent<tk2dUIItem>().OnClick += OnClick;

		int sfx = PlayerPrefs.GetInt("SFX", 1);
		UpdateButton(sfx);
	}

	void OnClick()
	{
		int sfx = PlayerPrefs.GetInt("SFX", 1);
		// 1 - sfx turns 1 into 0 and 0 into 1.
		sfx = 1 - sfx;
		PlayerPrefs.SetInt("SFX", sfx);

		UpdateButton(sfx);

		AudioListener.volume = sfx * 0.75f;
	}

	void UpdateButton(int sfx)
	{
		if(sfx == 1)
		{
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);
		}
		else
		{
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
		}
	}
}
