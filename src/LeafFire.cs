/*
 * While this power is active, it counts green wisp hits, and red or black wisps reset the count.
 * When the count reaches GreenHitMoonpower, it turns its moonpower on for PowerTime seconds. While
 * that moonpower is on, Leaf blows up every wisp it touches instead of changing speed, and
 * LeafFrictionController switches to FireBatFriction. The timer or EndRun ends the effect through
 * End.
 */
using UnityEngine;

public class LeafFire : LeafPower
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
				_Timer += Time.deltaTime;
				// The effect ends on the first frame the timer is strictly greater than PowerTime.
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

					// With the default of 5, the fifth green in a row starts the effect and
					// restarts the timer, and End sets the count back to 0.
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
