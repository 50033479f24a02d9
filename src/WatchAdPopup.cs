/*
 * An ad prompt that slides down into view on only every fifth time it starts, then slides back up
 * when Outro is called. Its horizontal position follows screen orientation. Vertical movement runs
 * through Curve over 0.25 seconds.
 */
using System.Collections;

using UnityEngine;


public class WatchAdPopup : MonoBehaviour
{
	public OrientationListener Orientation;

	public AnimationCurve Curve;

    private tk2dCamera _Cam;

    private const int CounterShowAd = 5;
    /// <summary>
    /// Static, so the count is shared by all instances and persists across their creation and
    /// destruction.
    /// </summary>
    private static int Counter;

	// Use this for initialization
	void Awake () 
    {
        Orientation.OnOrientationChanged += OnOrientationChanged;

        _Cam = GameObject.FindGameObjectWithTag("MainUICamera").GetComponent<tk2dCamera>();
	}

    private IEnumerator Start()
    {
        Counter++;

        // Starts one through four do nothing. The fifth waits 0.25 seconds, resets the count and
        // plays the intro.
        if(Counter >= CounterShowAd)
        {
            yield return new WaitForSeconds(0.25f);
            Counter = 0;
            Intro();
        }
    }

    //Transtion Up
    private void Intro()
    {
        // The completion callback forces t = 1, so the popup ends exactly at its resting height.
        InterpolationHelper.StartInterpolation(this, 0.25f, Intro, ()=> Intro(1));
    }

    private void Intro(float t)
    {
        float iT = Curve.Evaluate(t);
        // y moves from 1.5, above view, to -0.25, shaped by Curve.
        float oy = Mathf.Lerp(1.5f, -0.25f, iT);
        transform.localPosition = new Vector3(transform.localPosition.x, oy, transform.localPosition.z);
    }

    private void OnOrientationChanged(bool landscape)
    {
        float w = _Cam.ScaledResolution.x;
        float scale = 1;

        if(landscape)
        {
            scale = 0.25f;
        }
        else
        {
            scale = 0.5f;
        }

        // x is -w × 0.25 in landscape and -w × 0.5 in portrait. For example, a width of 1024 in
        // landscape gives -256.
        transform.localPosition = new Vector3(-w * scale, transform.localPosition.y, transform.localPosition.z);
    }

    private void Outro(float t)
    {
        float iT = Curve.Evaluate(t);
        // This reverses the intro, moving y from -0.25 back up to 1.5.
        float oy = Mathf.Lerp(-0.25f, 1.5f, iT);
        transform.localPosition = new Vector3(transform.localPosition.x, oy, transform.localPosition.z);
    }

    public void Outro()
    {
        

        InterpolationHelper.StartInterpolation(this, 0.25f, Outro, ()=> Outro(1));
    }
}
