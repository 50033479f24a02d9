/*
 * Fires the bonus when the power ends less than TimeTrigger seconds after it started; for example,
 * a power that ends after 0.3 of 0.5 seconds qualifies.
 */
using UnityEngine;

public class ShieldOne : PowerBonus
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
		base.OnPowerEnd();
		float powerTime = Time.time - _TimeStart;
		if (powerTime < TimeTrigger && this.OnBonusTriggered != null)
		{
			this.OnBonusTriggered(this);
		}
	}
}
