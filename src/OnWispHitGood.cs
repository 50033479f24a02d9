/*
 * Plays rising-pitch feedback for consecutive actual green wisp hits on the listed leaves. Each
 * hit up to the fifth raises _Pitch by 0.1 and plays Audio2, the fifth also plays the main source,
 * and later ones play GoodWispOverload. Any other actual wisp, a power ending or the run ending
 * resets streak and pitch.
 */
using UnityEngine;

public class OnWispHitGood : CommonSFX
{
	public Leaf[] LeafInstance;
	public AudioSource Audio2;
	public AudioSource GoodWispOverload;
	private int _GreenStreak = 0;

	public LeafPower[] Powers;

	public Game GameInstance;

	private float _Pitch = 1f;

	void Awake ()
	{
		for(int i = 0; i < LeafInstance.Length; i++)
		{
			LeafInstance[i].OnWispHit += OnWispHit;
		}

		for(int i = 0; i < Powers.Length; i++)
		{
			Powers[i].OnPowerEnd += OnPowerEnd;
		}

		GameInstance.EndRun += EndRun;
	}	

	void EndRun(Game.RunData runData)
	{
		ResetCounter();
	}

	void ResetCounter()
	{
		_Pitch = 1f;
		_GreenStreak = 0;
	}

	void OnPowerEnd()
	{
		ResetCounter();
	}

	void OnWispHit(Wisp wisp, bool actual)
	{
		if(actual)
		{
			if(wisp.Type == Wisp.WispType.Green)
			{
				if(_GreenStreak < 5)
				{
					_Pitch += 0.1f;
					Audio2.pitch = _Pitch;
					Audio2.Play();
				}
				_GreenStreak++;
			}
			else
			{
				ResetCounter();
			}

			// Example: the fifth green hit leaves _Pitch at 1.5 and the streak at 5, so this plays
			// once; the sixth makes the streak 6 and only the overload plays.
			if(_GreenStreak == 5)
			{
				_Source.pitch = _Pitch;
				_Source.Play();
			}

			if(_GreenStreak > 5)
			{
				GoodWispOverload.Play();
			}
		}		
	}
}
