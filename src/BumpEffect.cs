/*
 * Shows a fading flash when the flap controller reports a boost: BoostBump sets the starting alpha
 * to the bump value and enables the renderer, then a half-second interpolation fades alpha to zero
 * along Curve and hides the renderer at the end.
 */
using UnityEngine;

public class BumpEffect : MonoBehaviour
{
	public FlapController Flap;

	private Renderer _Renderer;

	private float _BumpAmount;

	private tk2dSprite _Sprite;

	public AnimationCurve Curve;

	private void Awake()
	{
		_Sprite = GetComponent<tk2dSprite>();
		_Renderer = GetComponent<Renderer>();
		Flap.BoostBump += BoostBump;
	}

	private void OnUpdate(float t)
	{
		float time = Curve.Evaluate(t);
		Color color = _Sprite.color;
		color.a = Mathf.Lerp(_BumpAmount, 0f, time);
		_Sprite.color = color;
	}

	private void OnDone()
	{
		_Renderer.enabled = false;
	}

	private void BoostBump(float bump)
	{
		_BumpAmount = bump;
		_Renderer.enabled = true;
		InterpolationHelper.StartInterpolationFast(this, 0.5f, OnUpdate, OnDone);
	}
}
