/*
 * Shows L while surfacing and R while diving, driven by the FlyingTeacher events on the same
 * object. While a tutorial is active the flags are still tracked, but the objects are left alone,
 * and OnTutorialEnd restores whichever hint is current. OnTutorialDone hides both and disables the
 * component, which blocks later changes.
 */
using UnityEngine;

public class FlyingTeacherTouchEnable : MonoBehaviour {

	private FlyingTeacher _FlyingTeacher;
	
	public GameObject L;
	public GameObject R;
	public TutorialController TutorialInstance;
	public Game GameInstance;
	// Use this for initialization
	void Start () 
	{
		_FlyingTeacher = GetComponent<FlyingTeacher>();
		_FlyingTeacher.OnRequestDiveEnd += OnRequestDiveEnd;
		_FlyingTeacher.OnRequestDiveStart += OnRequestDiveStart;
		_FlyingTeacher.OnRequestSurfaceEnd += OnRequestSurfaceEnd;
		_FlyingTeacher.OnRequestSurfaceStart += OnRequestSurfaceStart;
		
		TutorialInstance.OnTutorialEnd += OnTutorialEnd;
		TutorialInstance.OnTutorialDone += OnTutorialDone;
	}
	
	private bool _Surfacing;
	private bool _Diving;
	
	void OnRequestDiveEnd()
	{
		_Diving = false;
		if(!TutorialInstance.Active && this.enabled)
			R.SetActive(false);
	}
	void OnRequestDiveStart()
	{
		_Diving = true;
		if(!TutorialInstance.Active && this.enabled)
			R.SetActive(true);
	}
	void OnRequestSurfaceEnd()
	{
		_Surfacing = false;
		if(!TutorialInstance.Active && this.enabled)
			L.SetActive(false);
	}
	void OnRequestSurfaceStart()
	{
		_Surfacing = true;
		if(!TutorialInstance.Active && this.enabled)
			L.SetActive(true);
	}
	
	
	/// <summary>
	/// Diving wins when both flags are set, and nothing is hidden here.
	/// </summary>
	void OnTutorialEnd()
	{
		if(_Diving)
			R.SetActive(true);
		else if(_Surfacing)
			L.SetActive(true);
	}
	
	void OnTutorialDone()
	{
		R.SetActive(false);
		L.SetActive(false);
		enabled = false;
	}

}
