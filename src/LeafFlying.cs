/*
 * Tracks whether the leaf is in flight. A launch starts a FlyingTimer delay, after which IsFlying
 * is set and StartFlying fires. The flight ends with EndFlying when the leaf drops below y = -3 or
 * when HitGround is called.
 */
using UnityEngine;

public class LeafFlying : MonoBehaviour
{	
	public float       FlyingTimer = 1.0f;
    private float      _CurrentFlyingTimer = -1.0f;
	public bool        IsFlying
	{
		get;
		set;
	}

	private LeafIntro  _LeafIntro;

	public OnGameStartAnimate LauncherAnimation;

	public System.Action    StartFlying;
	public System.Action    EndFlying;

	void Start()
	{
		_LeafIntro = GetComponent<LeafIntro>();
		LauncherAnimation.OnFlowerLaunched += OnFlowerLaunched;
	}

	void Update()
	{
		if(IsFlying)
		{
            if(transform.position.y < -3.0f)
            {
                IsFlying = false;
                if(EndFlying != null)
                {
                    EndFlying();
                }
            }
		}

        // _CurrentFlyingTimer is -1 while idle and counts down only while positive. Going below
        // zero starts the flight once and leaves the timer negative.
        if(_CurrentFlyingTimer > 0.0f)
        {
            _CurrentFlyingTimer -= Time.deltaTime;
            if(_CurrentFlyingTimer < 0.0f)
            {
                IsFlying = true;
                if(StartFlying != null)
                {
                    StartFlying();
                }
            }
        }
	}

	void OnFlowerLaunched()
	{
        _CurrentFlyingTimer = FlyingTimer;
	}

	public void HitGround()
	{
		// The IsFlying check makes EndFlying fire once per flight, however many hits arrive.
		if(IsFlying)
		{
			IsFlying = false;
			if(EndFlying != null)
			{
				EndFlying();
			}
		}
	}
}
