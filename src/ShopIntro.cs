/*
 * A menu transition that places the panel one screen width to the right and slides it to the
 * origin over 0.25 seconds with smoothstep easing.
 */
using UnityEngine;
using System.Collections;

public class ShopIntro : MenuStackManager.StackAction 
{
    protected override IEnumerator Move()
    {
        tk2dCamera cam = GameObject.FindGameObjectWithTag("MainUICamera").GetComponent<tk2dCamera>();
        // The width comes from the tk2d camera on the object tagged MainUICamera, so the start
        // position is just off screen at any resolution.
        float w = cam.ScaledResolution.x;

        Vector3 fromPosition = new Vector3(w, 0, 0);
        transform.localPosition = fromPosition;

        yield return InterpolationHelper.StartInterpolation(this, 0.25f, (t) =>
            {
                float iT = Mathf.SmoothStep(0, 1, t);
                Vector3 pos = Vector3.Lerp(fromPosition, Vector3.zero, iT);
                transform.localPosition = pos;
            });

        // Snaps to exactly zero after the interpolation finishes, in case its last step did not
        // land there.
        transform.localPosition = Vector3.zero;
    }
}
