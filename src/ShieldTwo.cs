/*
 * Fires when a power shorter than TimeTrigger seconds ends while ConsecutiveBlack is nonzero. The
 * check runs before base.OnPowerEnd, so it sees the state before the base's EndCounting runs.
 */
using UnityEngine;

public class ShieldTwo : PowerBonus
{
	public float TimeTrigger = 0.5f;

	private float _TimeStart;

	protected override void OnPowerStart()
	{
		base.OnPowerStart();
		_TimeStart = Time.time;
	}

	protected override void OnPowerEnd()
	{
		float powerTime = Time.time - _TimeStart;
		if (ConsecutiveBlack != 0 && powerTime < TimeTrigger && this.OnBonusTriggered != null)
		{
			this.OnBonusTriggered(this);
		}
		base.OnPowerEnd();
	}
}
