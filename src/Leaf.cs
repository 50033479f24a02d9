/*
 * Moves the leaf every frame along its own facing at its own speed, with friction, gravity and
 * wind. It also keeps a second FakeSpeed value that gets the same boosts and losses but decays by
 * the moonpower friction instead. Game run events enable, disable and reset the leaf, and wisp
 * hits, barrel rolls and hoops change both speeds. In hoops mode a countdown ends the flight
 * through LeafFlying.HitGround. The component starts disabled and first runs when the launcher
 * reports the flower launched or when a run starts.
 */
using UnityEngine;

public class Leaf : MonoBehaviour
{
    public float Gravity = -0.981f;
    public float MaximumWindSpeed = 18.0f;
    /// <summary>
    /// Lower bound for _Speed after friction and after red wisp hits. FakeSpeed has no such floor
    /// and is only kept at or above zero.
    /// </summary>
    public const float MinSpeed = 1.0f;

    public System.Action<Wisp, bool> OnWispHit;
    public System.Action<Wisp>       OnCloseCall;

    public float InitialSpeed;

    // Instances.
    private BarrelRollDetector _BarrelRoll;
    public OnGameStartAnimate  LauncherIntro;
    private LeafFrictionController _LeafFriction;
    private LeafMoonpower      _LeafMoonpower;

    // Physics.
    private Vector3 _Velocity = Vector3.zero;
    /// <summary>
    /// Holds only the gravity change for the last step, Gravity times deltaTime, not an accumulated
    /// fall speed.
    /// </summary>
    private float   _GravitySpeed;
    private float   _Speed;
    public Vector3 Velocity
    {
        get { return _Velocity; }
        set { _Velocity = value; }
    }
    public float Speed
    {
        get { return _Speed; }
        set { _Speed = value; }
    }
    public float GravitySpeed
    {
        get { return _GravitySpeed; }
        set { _GravitySpeed = value; }
    }
    public float FakeSpeed
    {
        get; private set;
    }
    public Game GameInstance;

    // Initial Position.
    private Vector3    _InitialPosition;
    private Quaternion _InitialRotation;
    public Vector3 InitialPosition
    {
        get { return _InitialPosition; }
    }

    // Powers
    private LeafFire      _LeafFire;
    public  Explosion     ExplosionInstance;
    private Rigidbody     _Rigidbody;
    public  static        Leaf Instance;
    private Transform     _Transform;
    public  AudioClip     FireHit;
    private LeafPower[]   _Powers;
    public  System.Action<SetPower.PowerType> OnSetPower;

    // Floating.
    public float FloatingTimer { get; private set; }

    // Wind.
    public Vector3 Wind{ get; set; }

    // Notifications.
    public System.Action OnLeafFlowerLaunched;

    public ParticleSystem HoopEffect;

    /// <summary>
    /// Receives the remaining hoop time every frame the countdown runs, including the single
    /// negative value on the frame it expires.
    /// </summary>
    public System.Action<float> OnHoopTimerChanged;

    // Timer
    private float _HoopTimer = 10;

    void Awake()
    {
        _BarrelRoll = GetComponent<BarrelRollDetector>();
        if(_BarrelRoll != null)
        {
            _BarrelRoll.DidABarrelRoll += DidABarrelRoll;
        }

        _LeafFriction = GetComponent<LeafFrictionController>();

        _LeafMoonpower = GetComponent<LeafMoonpower>();
        // Stays disabled until OnFlowerLaunched or StartRun turns it on, so Update and Move do not
        // run before launch.
        enabled = false;

        _Speed = InitialSpeed;
        FakeSpeed = InitialSpeed;
        // Reset restores the starting pose saved here.
        _InitialRotation = transform.rotation;
        _InitialPosition = transform.position;

        // Powers.
        _Powers = GetComponents<LeafPower>();

        if (GameInstance != null)
        {
            GameInstance.EndRun   += EndRun;
            GameInstance.StartRun += StartRun;
            GameInstance.Reset    += Reset;
        }

        if (LauncherIntro != null)
        {
            LauncherIntro.OnFlowerLaunched += OnFlowerLaunched;
        }

        FloatingTimer = 0.25f;

        _LeafFire = GetComponent<LeafFire>();

        // Instance is set only for the object named Leaf, so other objects with this component
        // leave the static untouched.
        if (gameObject.name == "Leaf")
        {
            Instance = this;
        }

        _Rigidbody = GetComponent<Rigidbody>();
        _Transform = transform;

        if(GetComponent<LeafMaxHeight>() != null)
        {
            GetComponent<LeafMaxHeight>().OnMaxHeightReached += OnMaxHeightReached;
        }
    }

    public void Update()
    {
        // Paused.
        if (GameInstance.Paused)
        {
            return;
        }

        Move(Time.deltaTime);
        CountHoopTimer();
    }

    /// <summary>One step of flight over deltaTime: friction, floating, gravity and wind.</summary>
    protected void Move(float deltaTime)
    {
        // Friction is scaled to a 0.02 s reference step. With Friction 0.995, a 0.02 s frame keeps
        // 99.5% of the speed and a 0.04 s frame keeps 0.995 squared, about 99.0%, so the decay
        // rate does not depend on frame rate. The heading is read once, and Move never rotates the
        // leaf.
        Vector3 right = transform.right;

        // Friction.
		_Speed *= Mathf.Pow(_LeafFriction.Friction, deltaTime / 0.02f);

        // Floating.
        if (_Speed < MinSpeed && right.y > 0)
        {
            // Slow and nose up lowers the timer, and fast and nose down raises it. Any other case
            // holds it, and the clamp keeps it between -1 and 0.25.
            FloatingTimer -= deltaTime;
        }
        else if (right.y < 0 && _Speed > MinSpeed)
        {
            FloatingTimer += deltaTime;
        }
        FloatingTimer = Mathf.Clamp (FloatingTimer, -1.0f, 0.25f);

        // FakeSpeed decays by LeafFrictionController.MoonFriction, whatever friction currently
        // applies to _Speed.
        FakeSpeed *= Mathf.Pow(_LeafFriction.MoonFriction, deltaTime / 0.02f);

        // Clamp Speed between 1 and Current Speed use 1 as min so Gravity will take effect.
        _Speed = Mathf.Clamp (_Speed, MinSpeed, _Speed);

        // Clamp FakeSpeed between 0 and current fake speed.
        FakeSpeed = Mathf.Clamp (FakeSpeed, 0, FakeSpeed);

        // Rotation remains the same.
        // Speed is applied along the right axis.
        _GravitySpeed = Gravity * deltaTime;

        // Actual velocity.
        _Velocity = right * _Speed;
        // Velocity is rebuilt each step, so gravity does not accumulate; it only bends this step's
        // vector, and the new speed is that vector's magnitude. Example with dt 0.02 and speed 10:
        // pointing straight up gives (0, 9.98038), so speed drops by 0.01962, while flying level
        // gives (10, -0.01962), whose magnitude barely changes.
        _Velocity += new Vector3(0.0f,_GravitySpeed);
        _Velocity += Wind * deltaTime;
        _Transform.position += _Velocity * deltaTime;
        // The change in magnitude from gravity and wind is passed on to FakeSpeed, so both speeds
        // gain and lose the same amount.
        float speedDelta = _Velocity.magnitude - _Speed;
        _Speed = _Velocity.magnitude;

        // Add to fake speed as well.
        FakeSpeed += speedDelta;
    }

    void CountHoopTimer()
    {
        // Runs only while the timer is zero or above, and StartRun sets -1 outside hoops mode to
        // keep it idle. On the frame the timer drops below zero the flight ends once, and this
        // guard stops it from firing again.
        if(_HoopTimer >= 0)
        {
            _HoopTimer -= Time.deltaTime;

            if(_HoopTimer < 0)
            {
                GetComponent<LeafFlying>().HitGround();
            }

            if(OnHoopTimerChanged != null)
            {
                OnHoopTimerChanged(_HoopTimer);
            }
        }
    }

    private void OnMaxHeightReached()
    {
        // Puts the floating timer at its lowest clamp value.
        FloatingTimer = -1.0f;
    }

    // Handle wisp hits.
    public void OnWispEnter(Wisp wisp)
    {
        // hit tells OnWispHit listeners whether the wisp changed the flight. It stays false while
        // the fire moonpower runs, and also when moonpower shields the leaf from red and black
        // wisps.
        bool hit = false;
        if (_LeafFire != null && !_LeafFire.Moonpower)
        {
            if (wisp.Type == Wisp.WispType.Green)
            {
                hit = true;
                _Speed += 2.0f;
                FakeSpeed += 2.0f;
            }
            else if (wisp.Type == Wisp.WispType.Red)
            {
                if (!_LeafMoonpower.Moonpower)
                {
                    hit = true;
                    // The speed floor applies here at once, while FakeSpeed can go negative until
                    // the next Move clamps it to zero.
                    _Speed -= 4.0f;
                    _Speed = Mathf.Clamp(_Speed, MinSpeed, _Speed);
                    FakeSpeed -= 4.0f;
                }
            }
            else if (wisp.Type == Wisp.WispType.GreenStatic)
            {
                hit = true;
                _Speed += 2.0f;
                FakeSpeed += 2.0f;
            }
            else if (wisp.Type == Wisp.WispType.Black)
            {
                if (!_LeafMoonpower.Moonpower)
                {
                    hit = true;
    				GetComponent<LeafFlying>().HitGround();
				}
            }
        }
        else if (_LeafFire != null && _LeafFire.Moonpower)
        {
            // With the fire moonpower on, every wisp type is blown up at its position and speed is
            // not changed.
            ExplosionInstance.transform.position = wisp.transform.position + new Vector3(0,0, -0.1f);
            ExplosionInstance.Explode();
            tk2dUIAudioManager.Instance.Play(FireHit);
        }

        // Listeners are told before the wisp is recycled, whatever its type and whether or not it
        // counted as a hit.
        if (OnWispHit != null)
        {
            OnWispHit(wisp, hit);
        }

        wisp.Recycle();
    }

    private void OnFlowerLaunched()
    {
        enabled = true;
        // Calling Update directly makes the first movement step happen in the launch frame itself.
        Update();

        if(OnLeafFlowerLaunched != null)
        {
            OnLeafFlowerLaunched();
        }
    }

    private void DidABarrelRoll()
    {
        _Speed += 2.0f;
        FakeSpeed += 2.0f;
    }

    private void EndRun(Game.RunData runData)
    {
        enabled = false;
    }

    private void StartRun()
    {
        enabled = true;

        if(GameInstance != null)
        {
            if(GameInstance.CurrentMode == Game.Mode.Hoops)
            {
                // Hoops mode gets 10 seconds, and every other mode gets -1 so CountHoopTimer stays
                // idle.
                _HoopTimer = 10;
            }
            else
            {
                _HoopTimer = -1;
            }
        }
    }

    private void Reset()
    {
        // Speeds.
        _Speed = InitialSpeed;
        FakeSpeed = InitialSpeed;
        _Transform.rotation = _InitialRotation;
        _Transform.position = _InitialPosition;
        // Velocity is set along the restored heading at InitialSpeed.
        _Velocity = transform.right * _Speed;
        FloatingTimer = 0.25f;
    }

    public void SetActivePower(SetPower.PowerType powerType)
    {
        // Every power found in Awake is switched off first, so at most one stays active.
        for (int i = 0; i < _Powers.Length; ++i)
        {
            _Powers[i].ActivePower = false;
        }

        LeafPower power = SetPower.TypeToLeafComponent(gameObject, powerType);
        if(power != null)
        {
            power.ActivePower = true;
            // The chosen component's class name is saved under ActivePower. OnSetPower still fires
            // when no component matches the type.
            PlayerPrefs.SetString("ActivePower", power.GetType().Name);
            PlayerPrefs.Save();
        }

        if (OnSetPower != null)
        {
            OnSetPower(powerType);
        }
    }

    public void CloseCall(WispCloseCall closeCall, Wisp wisp)
    {
        if(OnCloseCall != null)
        {
            OnCloseCall(wisp);
        }
    }

    public void Hooped()
    {
        // Each hoop extends the countdown by 3 seconds and gives both speeds the same +2 boost as
        // a green wisp.
        _HoopTimer += 3;
        _Speed += 2;
        FakeSpeed += 2;
        HoopEffect.Play();
    }
}
