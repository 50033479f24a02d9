/*
 * On reaching the maximum height, turns the leaf's heading into its vertical mirror image over
 * RotationTime seconds by slerping transform.right. Start and end events are raised around the
 * turn, and LeafController disables steering for that time. A call while an interpolation is
 * running is ignored.
 */
using System;
using UnityEngine;

public class LeafForceRotate : MonoBehaviour
{
	private LeafMaxHeight _LeafMaxHeight;
    private bool          _Interpolating;
    private float         _CurrentRotationTime = -1.0f;
    public float          RotationTime;
    private Vector3       _SourceRight;
    private Vector3       _TargetRight;
    private LeafController _LeafController;

    public System.Action    OnInterpolationStart;
    public System.Action    OnInterpolationEnd;

	// Use this for initialization
	void Start ()
	{
		_LeafMaxHeight = GetComponent<LeafMaxHeight>();
		_LeafMaxHeight.OnMaxHeightReached += OnMaxHeightReached;
        _LeafController = GetComponent<LeafController>();
	}
	
	// Update is called once per frame
	void Update ()
	{
        if(_Interpolating)
        {
            // perc runs from 0 toward 1 as the remaining time falls. The remaining time is
            // decremented only after the rotation is set.
            float perc = 1.0f - (_CurrentRotationTime / RotationTime);

            transform.right = Vector3.Slerp(_SourceRight, _TargetRight, perc);

            _CurrentRotationTime -= Time.deltaTime;
            if(_CurrentRotationTime < 0.0f)
            {
                _Interpolating = false;
                if(OnInterpolationEnd != null)
                {
                    OnInterpolationEnd();
                }
            }
        }       
	}

	void OnMaxHeightReached()
	{
        if(_Interpolating == false)
        {
            _CurrentRotationTime = RotationTime;
            
            Vector3 targetRight = transform.rotation * new Vector3(1.0f, 0.0f, 0.0f);

            _Interpolating = true;

            // Negating y mirrors the heading: a right vector of (0.8, 0.6), pointing 37 degrees
            // up, becomes (0.8, -0.6), 37 degrees down.
            targetRight.y = targetRight.y * -1.0f;

            _SourceRight = transform.right;
            _TargetRight = targetRight;

            if(OnInterpolationStart != null)
            {
                OnInterpolationStart();
            }
        }
	}
}
