/*
 * While this power is active, green hits add to a count, and the phase starts once that count
 * reaches GreenHitMoonpower. The phase lasts until a red or black hit or the end of the run, and
 * either one also resets the count. Unlike the timed variants there is no timer, and greens keep
 * counting during the phase.
 */
using UnityEngine;

public class LeafMoonpower : LeafPower {

	private Leaf _LeafInstance;

	public Game GameInstance;
	public int GreenHitMoonpower = 5;

	private int _GreenHits;
	private bool _Moonpower;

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

	private void OnWispHit (Wisp wisp, bool hit) {
		if (ActivePower) {
			if (wisp.Type == Wisp.WispType.Green) {
				_GreenHits++;
				// The !_Moonpower check keeps OnPowerStart from being raised again by greens that
				// arrive during the phase.
				if (_GreenHits >= GreenHitMoonpower && !_Moonpower) {
					_Moonpower = true;
					if (OnPowerStart != null) {
						OnPowerStart ();
					}
				}
			} else if (wisp.Type == Wisp.WispType.Red) {
				_GreenHits = 0;
				if (_Moonpower) {
					_Moonpower = false;
					if (OnPowerEnd != null) {
						OnPowerEnd ();
					}
				}
			} else if (wisp.Type == Wisp.WispType.Black) {
				_GreenHits = 0;
				if (_Moonpower) {
					_Moonpower = false;
					if (OnPowerEnd != null) {
						OnPowerEnd ();
					}
				}
			}
		}
	}

	private void EndRun (Game.RunData runData) {
		_GreenHits = 0;
		if (_Moonpower) {
			_Moonpower = false;
			if (OnPowerEnd != null) {
				OnPowerEnd ();
			}
		}
	}
}
