/*
 * While the leaf echo power is active, fires the pooled echoes in turn every ReloadTime seconds
 * from the leaf's position and heading, adding the leaf's speed. A real Red or Black wisp that an
 * echo hits is turned Green with a sound, and OnConverted reports the wisp together with its
 * former type.
 */
using System;
using UnityEngine;

public class EchoController : MonoBehaviour
{
	public GameObject LeafInstance;

	public Echo[] EchoInstances;

	public float ReloadTime;

	public AudioClip Convert;

	public Action<Wisp, Wisp.WispType> OnConverted;

	private float _Timer;

	private int _NextEcho;

	private Leaf _Leaf;

	public PowerupSpawner GreenPowerup;

	public LeafEcho LeafEchoInstance;

	private bool _Active;

	private void Awake()
	{
		_Leaf = LeafInstance.GetComponent<Leaf>();
		for (int i = 0; i < EchoInstances.Length; i++)
		{
			EchoInstances[i].OnWispHit += OnWispHit;
		}
		if (LeafEchoInstance != null)
		{
			LeafEchoInstance.OnPowerStart += OnPowerStart;
			LeafEchoInstance.OnPowerEnd += OnPowerEnd;
		}
	}

	private void Update()
	{
		if (_Active)
		{
			_Timer += Time.deltaTime;
			if (_Timer > ReloadTime)
			{
				Fire();
				// Subtracting keeps the leftover time, so shots stay on a steady ReloadTime beat.
				_Timer -= ReloadTime;
			}
		}
	}

	private void OnWispHit(Wisp wisp)
	{
		if (wisp.Type == Wisp.WispType.Red || wisp.Type == Wisp.WispType.Black)
		{
			if (!wisp.Fake)
			{
				// The type is read before ChangeType so that listeners receive the former type.
				Wisp.WispType type = wisp.Type;
				tk2dUIAudioManager.Instance.Play(Convert);
				wisp.ChangeType(Wisp.WispType.Green);
				if (OnConverted != null)
				{
					OnConverted(wisp, type);
				}
			}
		}
	}

	private void OnPowerStart()
	{
		_Active = true;
	}

	public void OnPowerEnd()
	{
		_Active = false;
	}

	public void Fire()
	{
		EchoInstances[_NextEcho].Fire(LeafInstance.transform.position, LeafInstance.transform.right, _Leaf.Speed);
		_NextEcho = (_NextEcho + 1) % EchoInstances.Length;
	}
}
