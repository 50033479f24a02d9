/*
 * Turns mouse or touch input into rotation of the leaf around the z axis. Each frame first updates
 * the press state, the touch timer and the flap and press callbacks. Then, unless the game is
 * paused, it rotates in fixed 0.016 s steps toward the angle given by the touch's vertical offset
 * from a calibrated origin. When the heading swings backward, input is ignored and the leaf turns
 * 5 degrees per step until it faces roughly right again. Whenever the component is re-enabled,
 * OnEnable recalibrates the origin so control resumes without a jump.
 */
using System;
using UnityEngine;

public class LeafController : MonoBehaviour
{
	private const float TriWidth = 0.1f;
    private float _AdjustedTriWidth = TriWidth;

    private const float TriWidthInches = 0.5f;
    /// <summary>
    /// _AdjustedTriWidthInches is the horizontal leg of the steering triangle. _AdjustedTriWidth is
    /// the same 0.4 inch expressed as a fraction of screen height.
    /// </summary>
    private float _AdjustedTriWidthInches = TriWidthInches;

    private const float StandardDPI = 320.0f;
    private float _PPI = StandardDPI;

    private const float StandardHeight = 1280.0f;

    private float _TouchTimer;
    public  AnimationCurve RotatingSpeed;

    private LeafFlying          _LeafFlyingInstance;
    private bool                _ForceRelease;
    public  Game                GameInstance;
    public  System.Action<float>OnRotateDelta;
    private Vector3             _TouchWorld = Vector3.zero;
    private Quaternion          _Down;
    private Quaternion          _Up;
    public  Vector3             TargetVector = Vector3.right;
    public TutorialController TutorialControllerInstance;
	public System.Action OnFlap;
	public System.Action OnPressStart;
	public System.Action OnPressEnd;
    private LeafForceRotate _LeafForceRotate;
    public AnimationCurve ControllerBlend;
    private const float ControlDisabled = 0.15f;

    // Props
    public bool Pressing
    {
        get;
        set;
    }

    public float TouchTimer
    {
        get { return _TouchTimer; }
        set { _TouchTimer = value; }
    }

    // Recalibrates when the orientation changes.
    private ScreenOrientation _Orientation;

    // Control Rotation based on Screen Width/Height.
    private float _ScreenWidth;
    private float _ScreenHeight;

    // Orientation
    public OrientationListener Orientation;

    private bool _ForceRotate;

    private Transform _Transform;

    int lastRotate = -1;

    void Awake()
    {
        _LeafFlyingInstance = GetComponent<LeafFlying>();
        _LeafFlyingInstance.EndFlying += EndFlying;

        GameInstance.EndRun   += EndRun;
        GameInstance.StartRun += StartRun;

        _Up = Quaternion.Euler(0.0f, 0.0f, 90.0f);
        _Down = Quaternion.Euler(0.0f, 0.0f, 270.0f);

        TutorialControllerInstance.OnTutorialReset += OnTutorialReset;
        TutorialControllerInstance.OnTutorialDone += OnTutorialDone;

        _LeafForceRotate = GetComponent<LeafForceRotate>();
        _LeafForceRotate.OnInterpolationEnd += OnInterpolationEnd;
        _LeafForceRotate.OnInterpolationStart += OnInterpolationStart;

        Orientation.OnOrientationChanged += OnOrientationChanged;

        // Screen.dpi is 0 when the device cannot report it, so any value below 1 falls back to
        // 320.
        _PPI = Screen.dpi;
        if(_PPI < 1)
        {
            _PPI = StandardDPI;
        }

        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;

        RecalculateTriWidth();

        _Orientation = Screen.orientation;

        _Transform = GetComponent<Transform>();

        enabled = false;
    }

    private void RecalculateTriWidth()
    {
        float height = _ScreenHeight;
        float ratio = _ScreenWidth / _ScreenHeight;
        float inchHeight = 5.0f / 8.0f;
        float inchWidth = 0.4f;

        // Converts 0.4 inch to viewport height units: at 320 PPI on a 1280 pixel tall screen this
        // gives 0.4 * 320 / 1280 = 0.1.
        _AdjustedTriWidth = inchWidth * _PPI / height;
        _AdjustedTriWidthInches = inchWidth;
    }

    void OnOrientationChanged(bool landscape)
    {
        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;
        RecalculateTriWidth();
        _Orientation = Screen.orientation;
    }

    void OnEnable()
    {
        RecalculateOrigin();
    }

    // Update is called once per frame
    void Update()
    {
        if(!_ForceRotate)
        {
            // Pressing is rebuilt every frame, and the previous value is kept to detect when a
            // press starts or ends.
            bool oldPressing = Pressing;
            Pressing = false;
            
            // A fresh press recalibrates the origin at the touch point, so the leaf does not snap
            // on touch down.
            if(Input.GetMouseButtonDown(0))
            {
                RecalculateOrigin();

				if(OnFlap != null)
				{
					OnFlap();
				}
            }

            if(Input.GetMouseButton(0))
            {
                float rot = RotatingSpeed.Evaluate(_TouchTimer);

                // Once EndFlying sets _ForceRelease, a held button is ignored until it is
                // released, which clears the flag.
                if(_ForceRelease == false)
                {
                    Pressing = true;
                }
            }
            else
            {
                _ForceRelease = false;
                Pressing = false;
                lastRotate = -1;
            }

            if(Input.GetMouseButtonUp(0))
            {
                lastRotate = -1;
            }

            if(Pressing)
            {
                // TouchTimer grows while pressing and otherwise shrinks by the same amount per
                // frame, never below zero.
                _TouchTimer += Time.fixedDeltaTime;
            }
            else
            {
                _TouchTimer -= Time.fixedDeltaTime;

                if(_TouchTimer < 0.0f)
                {
                    _TouchTimer = 0.0f;
                }
            }

            if(Pressing != oldPressing)
            {
                if(Pressing)
                {
                    OnPressStart();
                }
                else
                {
                    OnPressEnd();
                }
            }
        }

        // Pausing stops rotation but not input tracking. _TAcc does not grow while paused, so no
        // burst of steps follows unpausing.
        if(GameInstance.Paused)
        {
            return;
        }

        // Rotate in fixed steps.
        const float step = 0.016f;
        // Leftover time carries between frames: a 0.05 s frame runs three steps and keeps 0.002 s.
        _TAcc += Time.deltaTime;
        while(_TAcc > step)
        {
            _TAcc -= step;
            Vector3 right = _Transform.right;

            if(!_ForceRotate)
            {
                float tilt = 0.0f;
                if(Pressing || Mathf.Abs(tilt) > 0.01f)
                {
                    Vector3 touch = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                    touch -= new Vector3(0.5f, 0.5f, 0.0f);

                    Rect extents = tk2dCamera.Instance.ScreenExtents;
                    float aspect = extents.width / tk2dCamera.Instance.ScreenExtents.height;

                    // The target angle comes from a triangle with a height and a width. The height
                    // is the touch's vertical viewport offset from _TouchWorld, converted to
                    // inches, and the width is 0.4 inch. Example at 320 PPI and 1280 pixels: an
                    // offset of 0.1 gives 0.4 inch and a 45 degree target.
                    float currentAngle = Mathf.Atan2(right.y, right.x);
                    float height = touch.y - touch.x * aspect * 0.0f - (_TouchWorld.y - _TouchWorld.x * aspect * 0.0f);
                    float targetAngle = Mathf.Atan2(height * Screen.height / _PPI, _AdjustedTriWidthInches);

                    float delta = (-currentAngle + targetAngle) * Mathf.Rad2Deg;
                    TargetVector = Quaternion.Euler(0.0f, 0.0f, delta * step / step) * right;

                    // Limit the rotation per step.
                    if(delta < 0.0f)
                    {
                        // Each step turns at most 150 degrees either way. OnRotateDelta gets the
                        // clamped value, while TargetVector above was built from the unclamped
                        // one.
                        delta = Mathf.Max(delta, -150.0f);
                    }
                    else
                    {
                        delta = Mathf.Min(delta, 150.0f);
                    }
                    delta = delta * step / step;

                    if(OnRotateDelta != null)
                    {
                        OnRotateDelta(delta);
                    }

                    _Transform.rotation = Quaternion.Euler(0.0f, 0.0f, delta) * _Transform.rotation;
                }

                // atan2(right.x, right.y) is negative only when right.x is negative, meaning the
                // leaf points backward. This check uses the heading from before this step's
                // rotation.
                if(Mathf.Atan2(right.x, right.y) < 0.0f)
                {
                    _ForceRotate = true;
                }
            }
            else
            {
                // Forced mode turns 5 degrees per step whatever the input. It stops once the
                // heading's dot product with world right exceeds 0.9, about 26 degrees off, and
                // then recalibrates the origin.
                float forcedDelta = 5.0f;

                if(OnRotateDelta != null)
                {
                    OnRotateDelta(forcedDelta);
                }

                _Transform.rotation = Quaternion.Euler(0.0f, 0.0f, forcedDelta) * _Transform.rotation;

                if(Vector3.Dot(right, Vector3.right) > 0.9f)
                {
                    _ForceRotate = false;
                    RecalculateOrigin();
                }
            }
        }
    }


    float _TAcc;

    void FixedUpdate()
    {
    }

    // End flying.
    void EndFlying()
    {
        // Forced release applies only once the tutorial is done.
        if(TutorialControllerInstance.Done)
        {
            _ForceRelease = true;
        }
    }

    void EndRun(Game.RunData runData)
    {
        enabled = false;
    }

    void StartRun()
    {
        enabled = true;
    }

    void OnTutorialReset()
    {
        enabled = false;
    }

    void OnTutorialDone()
    {
        enabled = true;
        _ForceRelease = false;
    }

    void OnInterpolationStart()
    {
        enabled = false;
    }

    void RecalculateOrigin()
    {
        // Touch zone for this rotation is -tri width to tri width.
        // Calcualte origin from Tri to Origin.
        Vector3 right = _Transform.right;

        // New origin is calculate from where the touch was, and which direction the flower has.
        _TouchWorld = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        // Viewport coordinates are shifted so the screen centre is (0, 0), matching the touch
        // position used in Update.
        _TouchWorld -= new Vector3(0.5f, 0.5f, 0.0f);

        // local Offset.
        Vector3 localOffset = _TouchWorld;

        // Offset has to be relative to the flower.
        lastRotate = -1;
        // The origin's y is moved so an unmoved touch maps to the current heading. With slope
        // right.y / right.x, the later height equals slope times _AdjustedTriWidth, which converts
        // to slope times 0.4 inch. atan2 of that over 0.4 inch gives back the current angle, so
        // delta starts at zero.
        float ang1 = Mathf.Atan2(right.y,right.x);

        // Calculate the tangent with the offset.
        float z = _TouchWorld.y - (right.y / right.x) * _AdjustedTriWidth;

        // assign z to touch World.
        _TouchWorld = new Vector3(_TouchWorld.x, z, 0.0f);
    }

    void OnInterpolationEnd()
    {
        // OnEnable recalibrates only when the component was off, and this call also covers the
        // case where it was still enabled.
        enabled = true;
        RecalculateOrigin();
    }
}
