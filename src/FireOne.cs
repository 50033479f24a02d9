/*
 * While powered, triggers when destroyed greens plus unhit black and red wisps total exactly
 * TriggerValue, for example 4 + 3 + 3 for 10.
 */
using UnityEngine;

public class FireOne : PowerBonus
{
	public int TriggerValue = 10;
	
	protected override void OnWispHit(Wisp wisp, bool hit)
	{
		base.OnWispHit(wisp, hit); 
		if (_Powered)
		{
			int score = DestroyedGreen + ConsecutiveBlack + ConsecutiveRed;
			if (score == TriggerValue)
			{
				if (OnBonusTriggered != null)
					OnBonusTriggered(this);
			}
		}
	}
}
