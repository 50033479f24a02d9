/*
 * Counts wisps converted by the echo controller, optionally only those whose previous type matches
 * FilterType, and triggers when the count equals TriggerValue.
 */
using UnityEngine;

public class EchoOne : PowerBonus
{
	public EchoController Echo;
	int _ConvertedCount;
	public int TriggerValue = 10;
	public bool UseFilter = false;
	public Wisp.WispType FilterType;
	protected override void Awake ()
	{
		base.Awake ();
		Echo.OnConverted += OnConverted;
	}

	protected override void EndCounting ()
	{
		base.EndCounting ();
		_ConvertedCount = 0;
	}

	void OnConverted(Wisp wisp, Wisp.WispType oldType)
	{
		if (UseFilter == false || oldType == FilterType)
		{
			_ConvertedCount ++;
			// The equality check fires once per counting period, since the count resets only in
			// EndCounting.
			if (_ConvertedCount == TriggerValue)
			{
				if (OnBonusTriggered != null)
				{
					OnBonusTriggered(this);
				}
			}		
		}
	}
}
