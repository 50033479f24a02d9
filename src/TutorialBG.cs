/*
 * Fades a tutorial backdrop in to 0.75 alpha when the controller's tutorial starts and back out
 * when it ends, each over 0.1 seconds. The _FadingIn and _FadingOut flags keep a fade-out that
 * finishes during a fade-in from hiding the renderer or clearing _On.
 */
using UnityEngine;
using System.Collections;

public class TutorialBG : MonoBehaviour {

	public TutorialController TutorialInstance;

	private tk2dSlicedSprite _Sprite;

	private bool _FadingIn;
	private bool _FadingOut;

	private float _BaseFadeInAlpha;
	private bool _On;

	void Awake () {
		_Sprite = GetComponent<tk2dSlicedSprite>();
		TutorialInstance.OnTutorialEnd += OnTutorialEnd;
		TutorialInstance.OnTutorialStart += OnTutorialStart;
	}

	void OnTutorialEnd(){
		Color c = _Sprite.color;
		c.a = 1;
		_Sprite.color = c;
		StartCoroutine(_FadeEnd());
	}

	void OnTutorialStart(){

		// _On stops a second start event from restarting the fade-in while the backdrop is already
		// shown.
		if(!_On){
			
			_On = true;

			GetComponent<Renderer>().enabled = true;
			_BaseFadeInAlpha = 0f;
			Color c = _Sprite.color;
			c.a = 0;
			_Sprite.color = c;
			StartCoroutine(_FadeStart());
		}
	}

	IEnumerator _FadeEnd(){
		_FadingOut = true;
		yield return InterpolationHelper.StartInterpolation(this,0.1f ,OnTutorialFadeUpdate,OnTutorialEndFade);
		_FadingOut = false;
		if(!_FadingIn)_On = false;
	}

	IEnumerator _FadeStart(){
		_FadingIn = true;
		yield return InterpolationHelper.StartInterpolation(this, 0.1f, OnTutorialStartFadeUpdate);
		_FadingIn = false;
	}

	void OnTutorialFadeUpdate(float t){
		Color c = _Sprite.color;
		// t of 0 gives 0.75 and t of 0.5 gives 0.375, replacing the alpha of 1 set in
		// OnTutorialEnd.
		c.a =(1-(t) ) * 0.75f;
		_Sprite.color = c;
	}

	void OnTutorialStartFadeUpdate(float t){
		Color c = _Sprite.color;
		if(!GetComponent<Renderer>().enabled)GetComponent<Renderer>().enabled = true;
		c.a = ( _BaseFadeInAlpha+(1-_BaseFadeInAlpha)*(t) ) * 0.75f;
		_Sprite.color = c;
	}

	void OnTutorialEndFade(){
		if(!_FadingIn)GetComponent<Renderer>().enabled = false;
	}
}
