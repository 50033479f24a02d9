/*
 * Drives the leaf's skeleton animation from its heading and hides or shows its renderer as flights
 * end and launches happen. It subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class LeafAnimationController : MonoBehaviour
{
	private SkeletonAnimation _SkeletonAnimation;
	private LeafFlying        _LeafFlying;
    private Leaf              _Leaf;
    private Renderer          _Renderer;

	void Start ()
	{
		_LeafFlying = transform.parent.GetComponentInParent<LeafFlying>();
        _Leaf = GetComponentInParent<Leaf>();
        _Leaf.OnLeafFlowerLaunched += OnFlowerLaunched;
		_LeafFlying.EndFlying += EndFlying;
		_SkeletonAnimation = GetComponent<SkeletonAnimation>();
        _Renderer = GetComponent<Renderer>();
	}

    void OnDestroy()
    {
        _Leaf.OnLeafFlowerLaunched -= OnFlowerLaunched;
        _LeafFlying.EndFlying -= EndFlying;
    }

	void Update ()
	{
		// Pointing downward freezes the animation with time scale 0, and any other heading plays
		// it at normal speed. Both branches keep the looping Final1 clip on track 0 without
		// restarting it.
		if(transform.right.y < 0)
		{
			_SkeletonAnimation.state.TimeScale = 0;

			if(_SkeletonAnimation.state.GetCurrent(0).Animation.name != "Final1")
			{
				_SkeletonAnimation.state.SetAnimation(0, "Final1", true);
			}
		}
		else
		{
			_SkeletonAnimation.state.TimeScale = 1;

			if(_SkeletonAnimation.state.GetCurrent(0).Animation.name != "Final1")
			{
				_SkeletonAnimation.state.SetAnimation(0, "Final1", true);
			}
		}
	}

	private void EndFlying()
	{
        _Renderer.enabled = false;
	}

    private void OnFlowerLaunched()
    {
        _Renderer.enabled = true;
    }
}
