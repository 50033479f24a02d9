/*
 * Plays each child particle system when a run starts and stops them when it ends. It subscribes to
 * the global Game's events on wake and unsubscribes on destroy if the Game still exists. The
 * systems are gathered once in Awake, so ones added later are not affected.
 */
using UnityEngine;

public class TrailParticleStartStop : MonoBehaviour
{
	private ParticleSystem[] Particles;

	private void Awake()
	{
		Particles = GetComponentsInChildren<ParticleSystem>();
		GlobalGameObject.GGO<Game>.Instance.StartRun += StartRun;
		GlobalGameObject.GGO<Game>.Instance.EndRun += EndRun;
	}

	private void OnDestroy()
	{
		if (GlobalGameObject.GGO<Game>.Exists())
		{
			GlobalGameObject.GGO<Game>.Instance.StartRun -= StartRun;
			GlobalGameObject.GGO<Game>.Instance.EndRun -= EndRun;
		}
	}

	private void StartRun()
	{
		StartParticles();
	}

	private void EndRun(Game.RunData runData)
	{
		StopParticles();
	}

	private void StartParticles()
	{
		for (int i = 0; i < Particles.Length; i++)
		{
			Particles[i].Play();
		}
	}

	private void StopParticles()
	{
		for (int i = 0; i < Particles.Length; i++)
		{
			Particles[i].Stop();
		}
	}
}
