/*
 * Listens for wisp hits on every listed leaf and plays a random clip from LaunchClips only for
 * actual hits by red or black wisps.
 */
using UnityEngine;

public class OnWispHitBad : CommonSFX
{
	public Leaf[] LeafInstance;

	public AudioSource[] LaunchClips;

	// Use this for initialization
	void Awake ()
	{
		for(int i = 0; i < LeafInstance.Length; i++)
		{
			LeafInstance[i].OnWispHit += OnWispHit;
		}

	}

	void OnWispHit(Wisp wisp, bool actual)
	{
		if(wisp.Type ==  Wisp.WispType.Red
			|| wisp.Type ==  Wisp.WispType.Black)
		{
			if(actual)
				tk2dUIAudioManager.Instance.Play(LaunchClips[Random.Range(0,LaunchClips.Length)].clip);
		}
	}
}
