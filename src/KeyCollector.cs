/*
 * Plays the gold collection effect, made of particles, a Good animation and a sound, at whichever
 * subscribed key reports being collected.
 */
using UnityEngine;

public class KeyCollector : MonoBehaviour 
{
	public Key[] Keys;
	public ParticleSystem PS;
	public SkeletonAnimation ExplosionAnimation;
	public Color GoldColor;
	AudioSource _Audio;
	
	void Awake () 
	
	{
		for (int i = 0; i < Keys.Length; i++)
		{
			Keys[i].OnKeyCollected += OnKeyCollected;
		}
		// Only the color channels are tinted; the skeleton's alpha is left unchanged.
		ExplosionAnimation.skeleton.r = GoldColor.r;
		ExplosionAnimation.skeleton.g = GoldColor.g;
		ExplosionAnimation.skeleton.b = GoldColor.b;
		// Requires an AudioSource on this object.
		_Audio = GetComponent<AudioSource>();
	
	}
	
	void OnKeyCollected(Key key)
	{
		PS.transform.position = key.transform.position;
		PS.Play();
		
		ExplosionAnimation.transform.position = key.transform.position;
		ExplosionAnimation.state.SetAnimation(0, "Good", false);
		_Audio.Play();
	}
}
