/*
 * Plays a short burst when the fire power starts. Both sprites are shown, grow from scale 1 to 2.5
 * and fade from alpha 1 to 0.25 along their curves over 0.15 seconds, the particles play, and the
 * sprites are hidden at the end. While FirePower reports Moonpower, the FastUpdate subscription
 * keeps the object at the fire power's position.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
	public tk2dSprite ExplodeOne;

	public tk2dSprite ExplodeTwo;

	public AnimationCurve BlendCurve;

	public AnimationCurve AlphaBlendCurve;

	public LeafFire FirePower;

	public ParticleSystem Particles;

	private FastUpdate.Interpolation _Index;

	private void Awake()
	{
		FirePower.OnPowerStart += OnPowerStart;
		if (GlobalGameObject.GGO<FastUpdate>.Exists())
		{
			_Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(FastUpdate);
		}
	}

	private void OnDestroy()
	{
		if (GlobalGameObject.GGO<FastUpdate>.Exists())
		{
			GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(_Index);
		}
	}

	private void OnExplodeUpdate(float t)
	{
		float scaleBlend = BlendCurve.Evaluate(t);
		float alphaBlend = AlphaBlendCurve.Evaluate(t);
		float alpha = Mathf.Lerp(1f, 0.25f, alphaBlend);
		float scale = Mathf.Lerp(1f, 2.5f, scaleBlend);
		ExplodeOne.transform.localScale = new Vector3(scale, scale, scale);
		ExplodeTwo.transform.localScale = new Vector3(scale, scale, scale);
		ExplodeOne.color = new Color(ExplodeOne.color.r, ExplodeOne.color.g, ExplodeOne.color.b, alpha);
		ExplodeTwo.color = new Color(ExplodeTwo.color.r, ExplodeTwo.color.g, ExplodeTwo.color.b, alpha);
	}

	private void OnExplodeDone()
	{
		ExplodeOne.gameObject.SetActive(false);
		ExplodeTwo.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns the interpolation's coroutine, which a caller can yield on to wait for the burst to
	/// finish.
	/// </summary>
	public Coroutine Explode()
	{
		ExplodeOne.gameObject.SetActive(true);
		ExplodeTwo.gameObject.SetActive(true);
		// Applies the start state at once, so the sprites begin at scale 1 and alpha 1 rather than
		// where the last burst left them.
		OnExplodeUpdate(0f);
		Particles.Play();
		return InterpolationHelper.StartInterpolation(this, 0.15f, OnExplodeUpdate, OnExplodeDone);
	}

	private void OnPowerStart()
	{
		base.transform.position = FirePower.transform.position;
		Explode();
	}

	private void FastUpdate()
	{
		if (FirePower.Moonpower)
		{
			base.transform.position = FirePower.transform.position;
		}
	}

	private void OnEnable()
	{
		_Index.Enabled = true;
	}

	private void OnDisable()
	{
		_Index.Enabled = false;
	}
}
