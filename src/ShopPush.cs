/*
 * A menu transition that shrinks the panel from full size to ScaleFactor on x and y over 0.25
 * seconds, with z kept at 1.
 */
using UnityEngine;
using System.Collections;

public class ShopPush : MenuStackManager.StackAction 
{
    /// <summary>
    /// For example, 0.8 leaves the panel at 80% of its width and height.
    /// </summary>
    public float ScaleFactor = 0.8f;

    protected override IEnumerator Move()
    {
        Vector3 toScale = new Vector3(ScaleFactor, ScaleFactor, 1);
        // Always starts from full scale, whatever the current scale is.
        Vector3 fromScale = Vector3.one;
        yield return InterpolationHelper.StartInterpolation(this, 0.25f,(t) =>
            {
                
                float iT = Mathf.SmoothStep(0, 1, t);
                Vector3 s = Vector3.Lerp(fromScale, toScale, iT);
                transform.localScale = s;
            });
    }
}
