/*
 * Base class for bonuses. Awake hooks the assigned Game's run events, so GameInstance must be set
 * before then. Run start calls StartCounting, and run end clears _TriggeredInRun before calling
 * EndCounting; both are hooks for subclasses.
 */
using System;
using UnityEngine;

public class Bonus : MonoBehaviour 
{
	public int Value;
	public string StringID;
	
	public Action<Bonus> OnBonusTriggered;
	
	public Game GameInstance;
	
	protected bool _TriggeredInRun;
	protected virtual void Awake()
	{
		GameInstance.StartRun += StartRun;
		GameInstance.EndRun += EndRun;
	}
	
	protected virtual void StartRun()
	{
		StartCounting();
	}	
	
	protected virtual void StartCounting()
	{
	}
	
	protected virtual void EndRun(Game.RunData runData)
	{
		_TriggeredInRun = false;
		EndCounting();
		
	}
	
	protected virtual void EndCounting()
	{
	}	
		
}
