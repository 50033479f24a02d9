/*
 * While powered, counts wisps reported with hit false, optionally only those of FilterType, and
 * triggers when the count equals TriggerValue. The count resets in EndCounting.
 */
using UnityEngine;

public class LightningOne : PowerBonus
{
	public int TriggerValue = 10;	
	int _Count;
	public bool UseFilter = false;
	public Wisp.WispType FilterType;
	
	protected override void EndCounting ()
	{
		base.EndCounting ();
		_Count = 0;
	}
	
	protected override void OnWispHit (Wisp wisp, bool hit)
	{
		base.OnWispHit (wisp, hit);
		if (_Powered)
		{
			if (UseFilter == false || wisp.Type == FilterType)
			{
				if (hit == false) 
				{
					_Count ++;
					if (_Count == TriggerValue)
					{
						if (OnBonusTriggered != null)
						{
							OnBonusTriggered(this);
						}
					}
				}
			}
		}
	}
}
