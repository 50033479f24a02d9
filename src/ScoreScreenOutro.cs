/*
 * Stack action that fades out the score screen after the base move. Every tk2d sprite, sliced
 * sprite and text mesh beneath it eases its alpha from StartAlpha to zero over OutroTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ScoreScreenOutro : MenuStackManager.StackAction
{
	public tk2dSlicedSprite BackgroundSprite;
	public float OutroTime = 0.5f; 
    public float StartAlpha = 0.75f;
    tk2dSprite[] _Sprites;
    tk2dTextMesh[] _Text;
    tk2dSlicedSprite[] _SlicedSprites;

	protected override IEnumerator Move()
	{
		yield return base.Move();
        // The child arrays are filled only once base.Move finishes, so OnTimeUpdate must not run
        // before that.
        _Sprites = GetComponentsInChildren<tk2dSprite>();
        _SlicedSprites = GetComponentsInChildren<tk2dSlicedSprite>();
        _Text = GetComponentsInChildren<tk2dTextMesh>();
		yield return InterpolationHelper.StartInterpolation(this, OutroTime, OnTimeUpdate);
	}

	private void OnTimeUpdate(float t)
	{
        for(int i = 0; i < _Sprites.Length; ++i)
        {
            Color c = _Sprites[i].color;
            // Alpha is assigned outright, not scaled, so a child fainter than StartAlpha first
            // jumps up to it.
            c.a = Mathf.SmoothStep(StartAlpha, 0, t);
            _Sprites[i].color = c;
        }

        for(int i = 0; i < _Text.Length; ++i)
        {
            Color c = _Text[i].color;
            c.a = Mathf.SmoothStep(StartAlpha, 0, t);
            _Text[i].color = c;
        }

        for(int i = 0; i < _SlicedSprites.Length; ++i)
        {
            Color c = _SlicedSprites[i].color;
            c.a = Mathf.SmoothStep(StartAlpha, 0, t);
            _SlicedSprites[i].color = c;
        }      
	}
}
