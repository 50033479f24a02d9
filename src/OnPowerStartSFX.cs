/*
 * Plays this object's AudioSource clip whenever any listed LeafPower reports its power starting.
 */
using UnityEngine;

public class OnPowerStartSFX : CommonSFX
{
	public LeafPower[] Power;

	void Awake ()
	{
		for(int i = 0; i < Power.Length; i++)
		{
			Power[i].OnPowerStart += OnPowerStart;
		}
	}

	void OnPowerStart()
	{
		tk2dUIAudioManager.Instance.Play(_Source.clip);
	}
}
