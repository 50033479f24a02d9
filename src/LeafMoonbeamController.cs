/*
 * Fades the moon aura together with the LeafMoonpower phase on the same object. Entering enables
 * the aura's renderer and eases alpha from 0 to 1 over one second with SmoothStep. Leaving eases
 * alpha back to 0 and then disables the renderer.
 */
using UnityEngine;

public class LeafMoonbeamController : MonoBehaviour {

	public tk2dSprite MoonAura;

	private LeafMoonpower _LeafMoonpowerInstance;

	// Use this for initialization
	void Start () {
		_LeafMoonpowerInstance = this.GetComponent <LeafMoonpower>();
		_LeafMoonpowerInstance.OnPowerStart += OnMoonPowerEnter;
		_LeafMoonpowerInstance.OnPowerEnd += OnMoonPowerLeave;
	}

	private void FadeIn (float t) {
		float v = Mathf.SmoothStep (0.0f, 1.0f, t);
		Color c = MoonAura.color;
		c.a = v;
		MoonAura.color = c;
	}

	private void FadeOut (float t) {
		float v = Mathf.SmoothStep (1.0f, 0.0f, t);
		Color c = MoonAura.color;
		c.a = v;
		MoonAura.color = c;
	}

	private void OnFadeOutDone () {
		MoonAura.GetComponent <Renderer>().enabled = false;
	}

	private void OnMoonPowerEnter () {
		MoonAura.GetComponent <Renderer>().enabled = true;
		InterpolationHelper.StartInterpolation (this, 1.0f, FadeIn);
	}

	private void OnMoonPowerLeave () {
		InterpolationHelper.StartInterpolation (this, 1.0f, FadeOut, OnFadeOutDone);
	}
}
