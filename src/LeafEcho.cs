/*
 * While this power is the active one, it counts green wisp hits. After GreenHitMoonpower of them
 * with no red or black wisp in between, it turns its moonpower on for PowerTime seconds and raises
 * OnPowerStart, then later OnPowerEnd. GreenStatic wisps neither count nor break the streak, and
 * greens are not counted while the effect runs.
 */
using UnityEngine;

public class LeafEcho : LeafPower
{
	private Leaf      _LeafInstance;
	public Game       GameInstance;
	public int        GreenHitMoonpower = 5;
	public float      PowerTime = 2.0f;
	private int       _GreenHits;

	private bool      _Moonpower;
	public bool Moonpower
	{
		get
		{
			return _Moonpower;
		}
	}
	private float     _Timer;

	void Awake()
	{
		_LeafInstance = GetComponent<Leaf>();
		_LeafInstance.OnWispHit += OnWispHit;

		GameInstance.EndRun += EndRun;
	}

	void Update()
	{
		if(ActivePower)
		{
			if(_Moonpower)
			{
				// The timer runs only while ActivePower is set. If the power is switched off
				// mid-effect, Moonpower stays on until EndRun.
				_Timer += Time.deltaTime;
				if(_Timer > PowerTime)
				{
                    End();
				}
			}
		}
	}

	void OnWispHit(Wisp wisp, bool hit)
	{
		if(ActivePower)
		{
			if(!_Moonpower)
			{
				if(wisp.Type == Wisp.WispType.Green)
				{
					_GreenHits++;

					if(_GreenHits >= GreenHitMoonpower)
					{
						_Timer = 0.0f;
						_Moonpower = true;
						if(OnPowerStart != null)
						{
							OnPowerStart();
						}
					}
				}
				else if(wisp.Type == Wisp.WispType.Red)
				{
					_GreenHits = 0;
				}
				else if(wisp.Type == Wisp.WispType.Black)
				{
					_GreenHits = 0;
				}
			}
		}

	}

    // Power ends.
    void EndRun(Game.RunData runData)
    {
        End();
    }

    private void End()
    {
        _Timer = 0.0f;
        _GreenHits = 0;

        if (_Moonpower)
        {
            _Moonpower = false;
            if (OnPowerEnd != null)
            {
                OnPowerEnd();
            }
        }
    }
}
