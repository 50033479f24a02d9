/*
 * While powered, triggers on a black wisp event when ConsecutiveBlack equals exactly TriggerValue.
 */
using System;
using UnityEngine;

public class FireTwo : PowerBonus
{
	public int TriggerValue = 10;

	
	protected override void OnWispHit(Wisp wisp, bool hit)
	{
		base.OnWispHit(wisp, hit); 
		if (_Powered && wisp.Type == Wisp.WispType.Black)
		{
			if (ConsecutiveBlack == TriggerValue)
			{
				if (OnBonusTriggered != null)
					OnBonusTriggered(this);
			}
		}
	}
}
