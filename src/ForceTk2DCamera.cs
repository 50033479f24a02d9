/*
 * Points this object's tk2d camera anchor at the Camera on the object tagged MainUICamera when it
 * wakes.
 */
using UnityEngine;

public class ForceTk2DCamera : MonoBehaviour {

	tk2dCameraAnchor _CameraAnchor;

	// Use this for initialization
	void Awake () {
		_CameraAnchor = GetComponent<tk2dCameraAnchor>();
		_CameraAnchor.AnchorCamera = GameObject.FindGameObjectWithTag("MainUICamera").GetComponent<Camera>();
	}
	
	void Start () {
	
	}
	
}
