/*
 * Plays a one-shot death animation when the flight ends. The skeleton and renderer are switched on
 * and the clip restarts on track 0 without looping. Both are switched off again when Spine reports
 * the track ended.
 */
using UnityEngine;

public class LeafDeath : MonoBehaviour
{
    public LeafFlying LeafInstance;

    private Renderer _Renderer;

    private SkeletonAnimation _Animation;
    void Awake ()
    {
        LeafInstance.EndFlying += EndFlying;
        _Animation = GetComponent<SkeletonAnimation>();
	    _Renderer = GetComponent<Renderer>();
    }

    void EndFlying()
    {
        _Animation.enabled = true;
        _Renderer.enabled = true;
        _Animation.Reset();
		_Animation.state.SetAnimation(0, "animation", false);
		_Animation.state.End += state_End;
	}

	void state_End ( Spine.AnimationState state, int trackIndex )
	{
		_Animation.enabled = false;
		_Renderer.enabled = false;
	}
}
