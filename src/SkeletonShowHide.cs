/*
 * Runs the SkeletonRenderer only while some camera sees this object, so off-screen skeletons are
 * not drawn.
 */
using UnityEngine;

public class SkeletonShowHide : MonoBehaviour
{
	SkeletonRenderer _Renderer;

	// Use this for initialization
	void Start ()
	{
		_Renderer = GetComponent<SkeletonRenderer>();


	}
	
	void OnBecameVisible ()
	{
		_Renderer.enabled = true;
	}

	void OnBecameInvisible ()
	{
		_Renderer.enabled = false;
	}
}
