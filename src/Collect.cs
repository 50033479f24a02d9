/*
 * Triggers when the green streak, already counting this hit, reaches exactly TriggerValue. With a
 * value of 5, the fifth consecutive green hit fires it.
 */
using UnityEngine;


public class Collect : BugBonus
{
	
	public int TriggerValue;
	
	
	protected override void OnWispHit(Wisp wisp, bool hit)
	{
		base.OnWispHit(wisp, hit);
		if (wisp.Type == Wisp.WispType.Green)
		{
			if(hit && ConsecutiveGreen == TriggerValue)
			{
				if (OnBonusTriggered != null)
					OnBonusTriggered(this);
			}
		}
	}
	
}
