/*
 * Stack action that fades the score screen background in. Alpha is forced to zero, the base move
 * runs, then alpha eases from 0 to EndAlpha over IntroTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ScoreScreenIntro : MenuStackManager.StackAction
{
	public tk2dSlicedSprite BackgroundSprite;
	public float IntroTime = 0.5f; 
	public float EndAlpha = 0.75f;

	protected override IEnumerator Move()
	{
		OnTimeUpdate(0.0f);
		yield return base.Move();
		yield return InterpolationHelper.StartInterpolation(this, IntroTime, OnTimeUpdate);
	}

	private void OnTimeUpdate(float t)
	{
    Color c = BackgroundSprite.color;
    c.a = Mathf.SmoothStep(0, EndAlpha, t);
    BackgroundSprite.color = c;
	}
}
