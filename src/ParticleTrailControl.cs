/*
 * Starts the particle system with emission off, then turns emission on and off with the
 * LeafMoonpower phase. Play(false) starts only this system, not its child systems.
 */
using UnityEngine;

public class ParticleTrailControl : MonoBehaviour {

	public LeafMoonpower LeafMoonpowerInstance;

	private ParticleSystem _ParticleSystem;

	// Use this for initialization
	void Start () {
		_ParticleSystem = this.GetComponent <ParticleSystem>();
		LeafMoonpowerInstance.OnPowerStart += OnMoonPowerEnter;
		LeafMoonpowerInstance.OnPowerEnd += OnMoonPowerLeave;

		_ParticleSystem.Play (false);
		_ParticleSystem.enableEmission = false;
	}

	private void OnMoonPowerEnter () {
		_ParticleSystem.enableEmission = true;
	}

	private void OnMoonPowerLeave () {
		_ParticleSystem.enableEmission = false;
	}
}
