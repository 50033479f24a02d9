/*
 * A menu-stack entrance action that slides the popup from FromPos to ToPos over Time seconds,
 * shaped by Curve, then replays its skeleton animation once.
 */
using UnityEngine;
using System.Collections;

public class CoinPopupIntro : MenuStackManager.StackAction
{
    public AnimationCurve Curve;

    public Vector3 FromPos;
    public Vector3 ToPos;
    public Transform Popup;

    public SkeletonAnimation SpineAnimation;

    public float Time = 0.5f;

    protected override IEnumerator Move()
    {
        // The finish callback sets the popup to ToPos, so it ends exactly in place whatever the
        // curve gives on the last step.
        yield return InterpolationHelper.StartInterpolation(this, Time, (float t) =>
        {
            float blend = Curve.Evaluate(t);
            Vector3 position = Vector3.Lerp(FromPos, ToPos, blend);
            Popup.transform.localPosition = position;
        }, () =>
        {
            Popup.transform.localPosition = ToPos;
        });

        if (SpineAnimation != null)
        {
            // Clearing track 0 first makes the one-shot clip restart from its beginning each time
            // the popup enters.
            SpineAnimation.state.ClearTrack(0);
            SpineAnimation.state.SetAnimation(0, "animation", false);
        }
    }
}
