/*
 * A menu transition that slides the panel from wherever it is to one screen width to the right
 * over 0.25 seconds with smoothstep easing. Its final position is whatever the interpolation's
 * last step sets.
 */
using UnityEngine;
using System.Collections;

public class ShopOutro : MenuStackManager.StackAction 
{
    protected override IEnumerator Move()
    {
        tk2dCamera cam = GameObject.FindGameObjectWithTag("MainUICamera").GetComponent<tk2dCamera>();
        float w = cam.ScaledResolution.x;

        Vector3 toPosition = new Vector3(w, 0, 0);
        Vector3 fromPosition = transform.localPosition;
        yield return InterpolationHelper.StartInterpolation(this, 0.25f, (t) =>
            {
                
                float iT = Mathf.SmoothStep(0, 1, t);
                Vector3 pos = Vector3.Lerp(fromPosition, toPosition, iT);
                transform.localPosition = pos;
            });
    }
}
