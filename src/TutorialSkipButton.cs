/*
 * Slides this skip button on screen when the controller's tutorial starts and back when it ends,
 * over 0.5 seconds with SmoothStep on y only. Its collider is enabled only while shown, and a
 * click calls SkipTutorial.
 */
using UnityEngine;

public class TutorialSkipButton : MonoBehaviour {

	tk2dUIItem _tk2dUIItem;

	public TutorialController TutorialControllerInstance;

	Vector3 _OffscreenPos;
	public Vector3 OnScreenPos;

	// Use this for initialization
	void Start () {
		_tk2dUIItem = GetComponent<tk2dUIItem>();
		_tk2dUIItem.OnClick += OnClick;
		// Disabled until the tutorial starts, so the hidden button cannot be clicked.
		GetComponent<Collider>().enabled = false;
		TutorialControllerInstance.OnTutorialStart += OnTutorialStart;
		TutorialControllerInstance.OnTutorialEnd += OnTutorialEnd;

		// The position at Start is treated as the offscreen spot to return to.
		_OffscreenPos = transform.localPosition;
	}

	void OnClick(){
		TutorialControllerInstance.SkipTutorial();
	}
	
	void OnTutorialStart () {
		GetComponent<Collider>().enabled = true;
		Vector3 start = transform.localPosition;
		InterpolationHelper.StartInterpolation(this,0.5f,
				delegate(float t){
						
						Vector3 pos = start;
						pos.y = Mathf.SmoothStep(start.y,OnScreenPos.y,t);
						transform.localPosition = pos;
				}
		);
	}

	void OnTutorialEnd(){
		Vector3 start = transform.localPosition;
		GetComponent<Collider>().enabled = false;
		InterpolationHelper.StartInterpolation(this,0.5f,
		                                       delegate(float t){
			
			Vector3 pos = start;
			pos.y = Mathf.SmoothStep(start.y,_OffscreenPos.y,t);
			transform.localPosition = pos;
		}
		);
	}
}
