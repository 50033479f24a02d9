/*
 * Fires the bonus when, after the base handler runs, a Green hit while powered leaves
 * ConsecutiveGreen at exactly TriggerValue.
 */
using System;

public class ShieldThree : PowerBonus
{
	public int TriggerValue = 15;

	protected override void OnWispHit(Wisp wisp, bool hit)
	{
		base.OnWispHit(wisp, hit);
		if (_Powered && wisp.Type == Wisp.WispType.Green && hit && ConsecutiveGreen == TriggerValue && this.OnBonusTriggered != null)
		{
			this.OnBonusTriggered(this);
		}
	}
}
