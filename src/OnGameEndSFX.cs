/*
 * CommonSFX caches the sibling AudioSource in Start for its subclasses; OnGameEndSFX plays every
 * clip in LaunchClips through the tk2d audio manager when a run ends.
 */
using UnityEngine;

public class CommonSFX : MonoBehaviour
{
	protected AudioSource _Source;

	// Use this for initialization
	void Start ()
	{
		_Source = GetComponent<AudioSource>();
	}
}


public class OnGameEndSFX : CommonSFX
{
	public Game GameInstance;


	public AudioSource[] LaunchClips;

	// Use this for initialization
	void Awake ()
	{
		GameInstance.EndRun += EndRun;

	}

	void EndRun(Game.RunData runData)
	{
		for(int i = 0; i < LaunchClips.Length; i++)
		{
			tk2dUIAudioManager.Instance.Play(LaunchClips[i].clip);
		}
		
	}
}
