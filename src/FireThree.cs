/*
 * Counts power activations within a run, resetting at run start, and triggers on exactly the
 * TriggerValue-th one, which is the fifth by default.
 */
using UnityEngine;

public class FireThree : PowerBonus 
{	
	int _PowerCount;
	public int TriggerValue = 5;
	protected override void StartRun()
	{
		base.StartRun();
		_PowerCount = 0;
	}

	protected override void OnPowerStart ()
	{
		base.OnPowerStart ();
		_PowerCount ++;
		if (_PowerCount == TriggerValue)
		{
			if (OnBonusTriggered != null)
				OnBonusTriggered(this);
		}
	}
}
