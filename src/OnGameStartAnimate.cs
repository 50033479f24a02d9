/*
 * Drives the flower launcher. When the intro starts the game or the game resets, a coroutine plays
 * the charge sound and particles, waits, then plays a random fire sound and the launch animation.
 * After LaunchTime it raises OnFlowerLaunched, which the particle helper answers by playing its
 * particles.
 */
using UnityEngine;
using System.Collections;
using System;
/// <summary>
/// Plays the sibling particle system each time the launcher reports a launch.
/// </summary>
public class LauncherParticleEffect : MonoBehaviour
{
	public OnGameStartAnimate LauncherAnimation;
	ParticleSystem _ParticleSystem;
	void Start ()
	{
		_ParticleSystem = GetComponent<ParticleSystem>();
		LauncherAnimation.OnFlowerLaunched += OnFlowerLaunched;
	}
	
	void OnFlowerLaunched()
	{
		_ParticleSystem.Play();
	}
}

public class OnGameStartAnimate : MonoBehaviour 
{
	public Game GameInstance;
	public IntroController IntroControllerInstance;
	public SkeletonAnimation SkeletonAnimationComponent;
	public Action OnFlowerLaunched;
	public AudioSource Charge;
	public AudioSource[] Fire;
	public ParticleSystem ChargeParticles;
	public ParticleSystem ChargeParticlesShort;
	public AudioSource Tap;
	public float LaunchTime = 1;
	bool _FirstPlay = true;
	void Start () 
	{
		IntroControllerInstance.OnGameStart += OnGameStart;
		GameInstance.Reset += Reset;
	}
	
	IEnumerator _FireLaunch(float delay)
	{
		SkeletonAnimationComponent.enabled = true;
		tk2dUIAudioManager.Instance.Play(Charge.clip);
		// The long charge particles play only before the first completed launch; later launches
		// use the short ones.
		if (_FirstPlay)
			ChargeParticles.Play(false);
		else
			ChargeParticlesShort.Play(false);
		yield return new WaitForSeconds(delay);
		// Random.Range with ints excludes the upper bound, so any Fire entry can play; Fire must
		// not be empty.
		tk2dUIAudioManager.Instance.Play(Fire[UnityEngine.Random.Range(0,Fire.Length)].clip);

		SkeletonAnimationComponent.Reset();
		SkeletonAnimationComponent.skeleton.SetToSetupPose();
		SkeletonAnimationComponent.loop = false;
		SkeletonAnimationComponent.AnimationName = "animation2";
		yield return new WaitForSeconds(LaunchTime);
		
		
		if (OnFlowerLaunched != null)
		{
			OnFlowerLaunched();
		}
		_FirstPlay = false;
	}
	
	/// <summary>
	/// Returns the skeleton to the setup pose of its idle animation before charging again, this
	/// time with a shorter 0.5 second delay.
	/// </summary>
	void Reset()
	{
		SkeletonAnimationComponent.Reset();
		SkeletonAnimationComponent.skeleton.SetToSetupPose();
		SkeletonAnimationComponent.loop = false;
		SkeletonAnimationComponent.AnimationName = "animation";
		FireLaunch(0.5f);
	}
	
	public void FireLaunch(float delay)
	{
		StartCoroutine(_FireLaunch(delay));
	}
	
	/// <summary>
	/// Stops the tap prompt sound and charges for one second.
	/// </summary>
	void OnGameStart()
	{
		Tap.Stop();
		FireLaunch(1);
	}
	
}
