/*
 * A menu transition that eases the panel's scale from its current value back to one over 0.25
 * seconds. Combined with ShopPush, this undoes that shrink.
 */
using UnityEngine;
using System.Collections;

public class ShopPop : MenuStackManager.StackAction 
{
    protected override IEnumerator Move()
    {
        Vector3 toScale = Vector3.one;
        Vector3 fromScale = transform.localScale;
        yield return InterpolationHelper.StartInterpolation(this, 0.25f,(t) =>
            {
                
                float iT = Mathf.SmoothStep(0, 1, t);
                Vector3 s = Vector3.Lerp(fromScale, toScale, iT);
                transform.localScale = s;
            });

        // Snaps to exactly one after the interpolation finishes.
        transform.localScale = Vector3.one;
    }
}
