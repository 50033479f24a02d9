/*
 * Fires the bonus after WispsNeeded close calls land within TriggerTime of each other and a
 * further TriggerTime then passes without a Red or Black wisp hit. Close-call times sit in a ring
 * buffer, and a qualifying streak arms a countdown that FastUpdate runs down. Such a hit clears
 * both, and _TriggeredInRun limits the bonus to one firing per run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CloseCallBonus : Bonus
{
	public Leaf LeafInstance;

	public int WispsNeeded = 2;

	public float TriggerTime = 0.25f;

	private List<float> _Times = new List<float>();

	private float _CountDown = -1f;

	private int _CountIndex;

	private FastUpdate.Interpolation _Index;

	private void Start()
	{
		LeafInstance.OnWispHit += OnWispHit;
		LeafInstance.OnCloseCall += OnCloseCall;
		for (int i = 0; i < WispsNeeded; i++)
		{
			_Times.Add(0f);
		}
		if (GlobalGameObject.GGO<FastUpdate>.Exists())
		{
			_Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(FastUpdate);
		}
	}

	private void FastUpdate()
	{
		if (_CountDown > 0f)
		{
			_CountDown -= Time.deltaTime;
			if (_CountDown <= 0f && !_TriggeredInRun)
			{
				_TriggeredInRun = true;
				if (this.OnBonusTriggered != null)
				{
					this.OnBonusTriggered(this);
				}
			}
		}
	}

	private void OnCloseCall(Wisp wisp)
	{
		// Ring buffer: with WispsNeeded 2, calls 0, 1 and 2 write slots 0, 1 and 0, so each call
		// overwrites the oldest time.
		_Times[_CountIndex % WispsNeeded] = Time.time;
		bool allRecent = true;
		for (int i = 0; i < _Times.Count; i++)
		{
			float age = Time.time - _Times[i % WispsNeeded];
			if (age >= TriggerTime)
			{
				allRecent = false;
				break;
			}
		}
		if (allRecent)
		{
			_CountDown = TriggerTime;
		}
		_CountIndex++;
	}

	private void OnWispHit(Wisp wisp, bool hit)
	{
		if (hit && (wisp.Type == Wisp.WispType.Red || wisp.Type == Wisp.WispType.Black))
		{
			// Cancels any armed countdown and zeroes the stored times, so a new streak has to be
			// built from fresh close calls.
			_CountDown = -1f;
			for (int i = 0; i < _Times.Count; i++)
			{
				_Times[i] = 0f;
			}
		}
	}
}
