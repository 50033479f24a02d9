/*
 * Plays a looping count sound from when the XP bar starts counting until it ends, and a separate
 * sound on each level rollover.
 */
using UnityEngine;

public class XPLevelSound : MonoBehaviour {

	public AudioSource XPLevelSFX;
	public AudioSource XPLeveledUpSFX;

	private void Awake() {
		GetComponent<XPBar>().OnXPBarStartCounting += OnXPBarStartCounting;
		GetComponent<XPBar>().OnXPBarEnd += OnXPBarEnd;
		GetComponent<XPBar>().OnXPBarRollOver += OnXPBarRollOver;
	}
	
	private void OnXPBarStartCounting() {
		XPLevelSFX.Play();
	}

	private void OnXPBarEnd() {
		XPLevelSFX.Stop();
	}

	private void OnXPBarRollOver(float level) {
		XPLeveledUpSFX.Play();
	}
}
