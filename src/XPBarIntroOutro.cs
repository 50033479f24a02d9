/*
 * Slides the XP bar on local y between BaseHeight and IntroHeight, shaped by BlendCurve. When the
 * bar starts it moves to IntroHeight over a quarter second. One second after the bar ends it moves
 * back to BaseHeight over another quarter second.
 */
using UnityEngine;
using System.Collections;

public class XPBarIntroOutro : MonoBehaviour {

	public AnimationCurve BlendCurve;

	public float BaseHeight = 0.3f;
	public float IntroHeight = -0.2f;

	private void Start() {
		GetComponent<XPBar>().OnXPBarStart += OnXPBarStart;
		GetComponent<XPBar>().OnXPBarEnd += OnXPBarEnd;
	}

	private void Intro(float t) {
		float blendT = BlendCurve.Evaluate(t);
		float newHeight = Mathf.Lerp(BaseHeight, IntroHeight, blendT);
		transform.localPosition = new Vector3(transform.localPosition.x, newHeight, transform.localPosition.z);
	}

	private void Outro(float t) {
		float blendT = BlendCurve.Evaluate(t);
		float newHeight = Mathf.Lerp(IntroHeight, BaseHeight, blendT);
		transform.localPosition = new Vector3(transform.localPosition.x, newHeight, transform.localPosition.z);
	}

	private IEnumerator _Intro() {
		InterpolationHelper.StartInterpolation(this, 0.25f, Intro);
		yield return 0;
	}

	private IEnumerator _Outro() {
		// The one-second wait keeps the bar in view after counting ends, before it slides back.
		yield return new WaitForSeconds(1);
		InterpolationHelper.StartInterpolation(this, 0.25f, Outro);
		yield return 0;
	}
	
	private void OnXPBarStart() {
		StartCoroutine(_Intro());
	}

	private void OnXPBarEnd() {
		StartCoroutine(_Outro());
	}
}
