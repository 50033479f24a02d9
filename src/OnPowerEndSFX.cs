/*
 * Plays this object's AudioSource clip whenever any listed LeafPower reports its power ending.
 */
using UnityEngine;

public class OnPowerEndSFX : CommonSFX
{
	public LeafPower[] Power;

	void Awake ()
	{
		for(int i = 0; i < Power.Length; i++)
		{
			Power[i].OnPowerEnd += OnPowerEnd;
		}
	}

	void OnPowerEnd()
	{
		tk2dUIAudioManager.Instance.Play(_Source.clip);
	}
}
