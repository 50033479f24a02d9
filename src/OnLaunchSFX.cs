/*
 * When a run starts, plays one clip from LaunchClips through the tk2d audio manager.
 */
using UnityEngine;

public class OnLaunchSFX : CommonSFX
{
	public Game GameInstance;


	public AudioSource[] LaunchClips;

	// Use this for initialization
	void Awake ()
	{
		GameInstance.StartRun += StartRun;

	}

	void StartRun()
	{
		// The int overload of Random.Range excludes its upper bound, so every index is valid.
		tk2dUIAudioManager.Instance.Play(LaunchClips[Random.Range(0, LaunchClips.Length)].clip);
		
	}


	void WahWah(float t)
	{
		_Source.pitch = ((Mathf.Sin(t + Random.value * Mathf.PI) + 1f)/2f) * 0.25f + 1f;
	}
}
