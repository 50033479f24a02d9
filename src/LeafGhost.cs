/*
 * Counts an unbroken streak of green wisp hits while this power is active; red or black hits reset
 * the streak. Reaching GreenHitMoonpower starts a moonpower phase and raises OnPowerStart. Update
 * times the phase, and End closes it after PowerTime seconds or when the run ends, raising
 * OnPowerEnd once.
 */
using UnityEngine;

public class LeafGhost : LeafPower {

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
			// The comparison is strict, so with the default of 2 the phase ends on the first frame
			// whose summed time goes past 2 seconds.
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
