/*
 * Holds the speed factor per 0.02 s that Leaf applies as friction. It is BaseFriction normally,
 * MoonFriction while LeafMoonpower runs and FireBatFriction while LeafFire runs. Inside a shield
 * zone it is also multiplied by a shield factor. Leaf reads MoonFriction directly for FakeSpeed.
 */
using UnityEngine;

public class LeafFrictionController : MonoBehaviour
{
    public float BaseFriction = 0.995f;
    public float MoonFriction = 0.996f;
    /// <summary>
    /// A factor of 1.0 means no decay at all during the fire power.
    /// </summary>
    public float FireBatFriction = 1.0f;
    private LeafMoonpower _LeafMoonpowerInstance;
    private LeafFire      _LeafFire;
    public float Friction
    {
        get;
        set;
    }

    public float ShieldFactor = 0.85f;
    private float _CurrentShieldFactor = 1.0f;
    private bool  _InShieldZone;

    void Awake()
    {
        _LeafMoonpowerInstance = GetComponent<LeafMoonpower>();
        _LeafMoonpowerInstance.OnPowerStart += OnMoonPowerEnter;
        _LeafMoonpowerInstance.OnPowerEnd += OnMoonPowerLeave;

        _LeafFire = GetComponent<LeafFire>();
        _LeafFire.OnPowerStart += OnFirePowerStart;
        _LeafFire.OnPowerEnd += OnFirePowerEnd;

        Friction = BaseFriction * _CurrentShieldFactor;
    }

    // Update Friction.
    void OnMoonPowerEnter()
    {
        Friction = MoonFriction * _CurrentShieldFactor;
    }

    void OnMoonPowerLeave()
    {
        Friction = BaseFriction * _CurrentShieldFactor;
    }

    void OnFirePowerStart()
    {
        Friction = FireBatFriction * _CurrentShieldFactor;
    }

    void OnFirePowerEnd()
    {
        Friction = BaseFriction * _CurrentShieldFactor;
    }

    public void EnterShieldZone()
    {
        _InShieldZone = true;
        _CurrentShieldFactor = ShieldFactor;
        // Entering multiplies the current value by 0.85 and leaving divides it back, so 0.995
        // becomes 0.84575 and returns to 0.995. Power changes in between reapply the current
        // factor, so the shield stays in effect.
        Friction *= _CurrentShieldFactor;
    }

    public void LeaveShieldZone()
    {
        _InShieldZone = false;
        Friction /= _CurrentShieldFactor;
        _CurrentShieldFactor = 1.0f;
    }
}
