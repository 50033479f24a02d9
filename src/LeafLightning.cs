/*
 * While this power is active, green wisp hits build a streak and red or black hits reset it. Once
 * the streak reaches GreenHitMoonpower, a phase starts and OnPowerStart is raised. The phase is
 * timed in Update and closed by End after PowerTime seconds or at run end; End raises OnPowerEnd
 * only if a phase was on.
 */
using UnityEngine;

public class LeafLightning : LeafPower {

	private Leaf _LeafInstance;

	public Game GameInstance;
	public int GreenHitMoonpower = 5;
	public float PowerTime = 2.0f;

	private int _GreenHits;
	private bool _Moonpower;
	private float _Timer;

	public bool Moonpower {
		get {
			return _Moonpower;
		}
	}

	// Use this for initialization
	void Awake () {
		_LeafInstance = this.GetComponent <Leaf>();
		_LeafInstance.OnWispHit += OnWispHit;

		GameInstance.EndRun += EndRun;
	}

	// Update is called once per frame
	void Update () {
		if (ActivePower && _Moonpower) {
			_Timer += Time.deltaTime;
			if (_Timer > PowerTime) {
				End ();
			}
		}
	}

	private void OnWispHit (Wisp wisp, bool hit) {
		if (ActivePower) {
			if (!_Moonpower) {
				if (wisp.Type == Wisp.WispType.Green) {
					_GreenHits++;
					// With the default of 5, the fifth green in a row starts the phase. Later hits
					// are ignored until End, because of the !_Moonpower check above.
					if (_GreenHits >= GreenHitMoonpower) {
						_Timer = 0.0f;
						_Moonpower = true;
						if (OnPowerStart != null) {
							OnPowerStart ();
						}
					}
				} else if (wisp.Type == Wisp.WispType.Red) {
					_GreenHits = 0;
				} else if (wisp.Type == Wisp.WispType.Black) {
					_GreenHits = 0;
				}
			}
		}
	}

	private void EndRun (Game.RunData runData) {
		End ();
	}

	private void End () {
		_Timer = 0.0f;
		_GreenHits = 0;
		if (_Moonpower) {
			_Moonpower = false;
			if (OnPowerEnd != null) {
				OnPowerEnd ();
			}
		}
	}
}
