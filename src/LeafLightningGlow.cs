/*
 * Shows a glow while the lightning power's phase is on. On start it enables the renderer and fades
 * alpha from 0 to 0.87 over half a second. On end it fades alpha back to 0 and only then disables
 * the renderer. The subscriptions are made in Start.
 */
using UnityEngine;

public class LeafLightningGlow : MonoBehaviour {

	public LeafLightning LeafLightningInstance;

	private Renderer _Renderer;
	private tk2dSprite _Sprite;

	// Use this for initialization
	void Start () {
		LeafLightningInstance.OnPowerStart += OnPowerStart;
		LeafLightningInstance.OnPowerEnd += OnPowerEnd;
		_Renderer = this.GetComponent <Renderer>();
		_Sprite = this.GetComponent <tk2dSprite>();
	}

	private void OnPowerStart () {
		_Renderer.enabled = true;
		InterpolationHelper.StartInterpolationFast (this, 0.5f, FadeIn, null);
	}

	private void OnPowerEnd () {
		InterpolationHelper.StartInterpolationFast (this, 0.5f, FadeOut, OnFadeOutDone);
	}

	private void FadeIn(float t) {
		Color c = _Sprite.color;
		c.a = Mathf.Lerp (0.0f, 0.87f, t);
		_Sprite.color = c;
	}

	private void FadeOut (float t) {
		Color c = _Sprite.color;
		c.a = Mathf.Lerp (0.87f, 0.0f, t);
		_Sprite.color = c;
	}

	private void OnFadeOutDone () {
		_Renderer.enabled = false;
	}
}
