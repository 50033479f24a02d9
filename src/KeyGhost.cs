/*
 * Makes the key blink. Alpha = (sin + 1) / 2 + 0.5 spans 0.5 to 1.5, so for half of each cycle of
 * length 2π / TimeScale the key shows at 0.1 with its collider off, and otherwise shows fully with
 * the collider on. Particles burst at each switch.
 */
using UnityEngine;

public class KeyGhost : MonoBehaviour 
{

	public SkeletonAnimation Skeleton;
	public Collider2D ColliderInstance;
	public ParticleSystem Particles;
	public float TimeScale = 1;
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		var alpha = ((Mathf.Sin(Time.time * TimeScale) + 1) / 2) + 0.5f;
		if (alpha < 1)
		{
			alpha = 0.1f;
			if (ColliderInstance.enabled == true)
			{
				ColliderInstance.enabled = false;
				Particles.Play(false);
			}
		}
		else
		{
			alpha = 1;
			if (ColliderInstance.enabled == false)
			{
				ColliderInstance.enabled = true;
				Particles.Play(false);
			}
		}
		
		Skeleton.skeleton.a = alpha;
	}
}
