/*
 * Moves this object from one local position to another over 0.25 seconds along BlendCurve,
 * activating it on Fire and invoking OnFireDone once the time runs out.
 */
using UnityEngine;

public class CollectWisps : MonoBehaviour {

	public const float InterpolationTime = 0.25f;

	Vector3 _To;
	Vector3 _From;
	float _CurrentTime;

	public AnimationCurve BlendCurve;

	bool _Firing;
	tk2dSprite _Sprite;

	public System.Action OnFireDone;

	// Use this for initialization
	void Awake () {
		_Sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if(_Firing){
			_CurrentTime += Time.deltaTime;
			if(_CurrentTime > InterpolationTime){
				_CurrentTime = InterpolationTime;
				_Firing = false;
				// The callback runs before this frame's final position is written below.
				if(OnFireDone != null)OnFireDone();
			}
			// For example, 0.1 s elapsed gives amt 0.4, which BlendCurve maps to the lerp factor.
			float amt = _CurrentTime /InterpolationTime;
			
			float xAmt = BlendCurve.Evaluate(amt);
			transform.localPosition = Vector3.Lerp(_From,_To,xAmt);
		}
	}

	public void Fire(Vector3 from,Vector3 to){
		this.gameObject.SetActive(true);
		_Firing = true;
		_To = to;
		_From = from;
		_CurrentTime = 0;
	}

	public void SetColor(Color c){
		if(_Sprite != null){
			_Sprite.color = c;
		}
	}
}
