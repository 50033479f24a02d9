/*
 * Base for the leaf powers. Unless Fake is set, a power is active only if the saved "ActivePower"
 * preference equals its concrete class name.
 */
using UnityEngine;
using System;

public class LeafPower : MonoBehaviour {

	public bool ActivePower;

	public System.Action OnPowerStart;
	public System.Action OnPowerEnd;

	public bool Fake;

	// Use this for initialization
	void Start () {
		if (!Fake) {
			ActivePower = PlayerPrefs.GetString ("ActivePower", string.Empty) == this.GetType().Name;
		}
	}
}
