/*
 * Shows the shield while the moon power runs. When the power starts, the shield appears and plays
 * its intro clip. When it ends, the shield plays "Hit" and hides once that clip completes.
 */
using UnityEngine;

public class ShieldController : MonoBehaviour
{
    public LeafMoonpower LeafMoonpowerInstance;

    SkeletonAnimation _Spine;
    Renderer _Renderer;

    void Start()
    {
        _Spine = GetComponent<SkeletonAnimation>();
        LeafMoonpowerInstance.OnPowerStart += OnMoonPowerEnter;
        LeafMoonpowerInstance.OnPowerEnd += OnMoonPowerLeave;

        _Renderer = GetComponent<Renderer>();
    }

    void OnMoonPowerEnter()
    {
        _Renderer.enabled = true;
        _Spine.state.SetAnimation(0, "animation", false);
        // Drops any pending hide, so a power restarting during "Hit" stays visible and the intro
        // clip's own completion does not hide the shield.
        _Spine.state.Complete -= OnAnimationComplete;
    }

    void OnMoonPowerLeave()
    {
        _Spine.state.SetAnimation(0, "Hit", false);
        // Subscribed only here, so only the end-of-power clip triggers the hide.
        _Spine.state.Complete += OnAnimationComplete;
    }

    void OnAnimationComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        _Renderer.enabled = false;
    }
}
