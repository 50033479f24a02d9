/*
 * Animated bonus label that shows a localized name, an icon and the value. Init lays out and
 * centers the parts once, and Fire slides the label from source to target while fading it through
 * the two curves. Completion snaps it to the target, raises OnFinish and hides it.
 */
using UnityEngine;
using System;


public class BonusText : MonoBehaviour 
{
	public TMPro.TextMeshPro Text;
	public TMPro.TextMeshPro Plus;
	public tk2dSprite Sprite;
	public float Offset;
	
	
	public AnimationCurve IntroAlpha;
	public AnimationCurve IntroPos;
	
	Vector3 _Source;
	Vector3 _Target;
	public float YOffset;
	
	public Action<BonusText> OnFire;
	public Action<BonusText> OnFinish;
	public void Init(Bonus b)
	{
		Text.text = Language.Get(b.StringID);
		Text.ForceMeshUpdate();
		// Places the icon just past half the text's width, plus Offset.
		Sprite.transform.localPosition = new Vector3(Text.bounds.extents.x + Offset,0,0);
		Plus.text = b.Value.ToString();
		Plus.ForceMeshUpdate();
		var tl = Text.transform.position.x + Text.bounds.center.x + Text.bounds.extents.x;
		var pl = Plus.transform.position.x + Plus.bounds.center.x + Plus.bounds.extents.x;
		// Shifting left by half the span between the text's right edge and the value's right edge
		// centers the whole group.
		var total = pl - tl;
		this.transform.localPosition = new Vector3(- total / 2, transform.localPosition.y, transform.localPosition.z);
	}
	
	public void Fire(Vector3 source, Vector3 target)
	{
		_Target = target;
		_Source = source;
		transform.localPosition = _Source;
		InterpolationHelper.StartInterpolationFast(this, 2, OnUpdate, OnDone);

		if (OnFire != null)
			OnFire(this);
	}
	
	void OnUpdate(float t) 
	{
		float alpha = IntroAlpha.Evaluate(t);
		// Position runs at double rate, so at t = 0.5 it already reads IntroPos at 1.
		float posBlend = IntroPos.Evaluate(t*2);
		var pos = Vector3.Lerp(_Source, _Target, posBlend);
		
		transform.localPosition = pos;
		// Clamped before scaling so the byte stays within 0..255; for example, alpha 0.5 gives
		// 127. The sprite takes the unclamped value.
		byte alphaByte = (byte)(Mathf.Clamp01(alpha) * 255);
		Text.color = new Color32(255, 255, 255, alphaByte);
		Sprite.color = new Color(1,1,1,alpha);
		Plus.color = new Color32(255, 255, 255, alphaByte);
	}
	
	void OnDone()
	{
		OnUpdate(1);
		transform.localPosition = _Target;
		
		if (OnFinish != null)
			OnFinish(this);
		gameObject.SetActive(false);
		

	}
}
