/*
 * Tracks per-run wisp counters from the leaf's OnWispHit event. Green hits build a streak, and
 * unhit red, black and green wisps are tallied separately. Hitting a red or black wisp resets all
 * four counters.
 */
using System;
using UnityEngine;

public class BugBonus : Bonus
{	
	
	public int ConsecutiveGreen{get;protected set;}
	public int ConsecutiveRed{get;protected set;}
	public int ConsecutiveBlack{get;protected set;}
	public int DestroyedGreen{get;protected set;}
	
	
	
	public Leaf LeafInstance;
	/// <summary>
	/// Calls base.Awake first so the run events are hooked; LeafInstance must be assigned.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		LeafInstance.OnWispHit += OnWispHit;
	}
	
	protected virtual void OnWispHit(Wisp wisp, bool hit)
	{
		if (wisp.Type == Wisp.WispType.Black && hit == true)
		{
			EndCounting();
		}
		else if (wisp.Type == Wisp.WispType.Red && hit == true)
		{
			EndCounting();
		}
		else if (wisp.Type == Wisp.WispType.Green && hit == true)
		{
			ConsecutiveGreen++;
		}
		
		else if (wisp.Type == Wisp.WispType.Red && hit == false)
		{
			ConsecutiveRed ++;
		}
		else if (wisp.Type == Wisp.WispType.Black && hit == false)
		{
			ConsecutiveBlack++;
		}
		else if (wisp.Type == Wisp.WispType.Green && hit == false)
		{
			DestroyedGreen++;
		}
	}
	
	/// <summary>
	/// Also runs at each run end through Bonus.EndRun.
	/// </summary>
	protected override void EndCounting()
	{
		ConsecutiveGreen = 0;
		ConsecutiveRed= 0;
		ConsecutiveBlack = 0;
		DestroyedGreen = 0;
	}
	
}
