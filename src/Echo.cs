/*
 * A pooled projectile. Fire activates it at an origin, faces it along a direction and gives it its
 * own speed plus an extra amount. Each frame it moves, grows from zero to full size over
 * ScaleTimer, fades along AlphaCurve and deactivates after LifeTime. A wisp that enters it
 * reverses its travel and is reported through OnWispHit.
 */
using System;
using UnityEngine;

public class Echo : MonoBehaviour
{
	public float Speed;

	public float LifeTime = 1f;

	public float ScaleTimer = 1f;

	public float AlphaTimer = 1f;

	private float _Timer;

	public Action<Wisp> OnWispHit;

	public AnimationCurve AlphaCurve;

	private tk2dSprite _Sprite;

	private Vector3 _Direction = Vector3.zero;

	private float _Speed;

	private void Start()
	{
		_Sprite = GetComponent<tk2dSprite>();
	}

	private void Update()
	{
		base.transform.position += _Direction * _Speed * Time.deltaTime;
		_Timer += Time.deltaTime;
		float t = _Timer / ScaleTimer;
		float value = Mathf.Clamp01(_Timer / AlphaTimer);
		float alpha = AlphaCurve.Evaluate(value);
		Color color = _Sprite.color;
		color.a = alpha;
		_Sprite.color = color;
		// Vector3.Lerp clamps t, so once ScaleTimer has passed the scale stays at one.
		base.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, t);
		if (_Timer > LifeTime)
		{
			base.gameObject.SetActive(false);
		}
	}

	public void Fire(Vector3 origin, Vector3 direction, float additiveSpeed)
	{
		base.gameObject.SetActive(true);
		base.transform.position = origin;
		base.transform.right = direction;
		_Direction = direction;
		base.transform.localScale = Vector3.zero;
		_Timer = 0f;
		_Speed = additiveSpeed + Speed;
	}

	public void OnWispEnter(Wisp wisp)
	{
		_Direction *= -1f;
		if (OnWispHit != null)
		{
			OnWispHit(wisp);
		}
	}
}
