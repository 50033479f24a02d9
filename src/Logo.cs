/*
 * Fits the logo to the tk2d camera each frame, scaling it to the screen width and placing it a
 * third of the screen height up. Two glow sprites pulse in opposite phase. When IntroController
 * raises game start, Update is disabled and a quarter-second interpolation swings the logo about a
 * point Width to its left, then deactivates it.
 */
using UnityEngine;

public class Logo : MonoBehaviour {

    public IntroController IntroControllerInstance;
    public float Width;
    public float Angle;
    Vector3 _BasePosition;
    tk2dCamera _MainCamera;
    public tk2dSprite WhiteGlow;
    public tk2dSprite TealGlow;
    public float GlowTime = 1f;

    void Start() {

        _MainCamera = Camera.main.GetComponent<tk2dCamera>();
        Update();
        IntroControllerInstance.OnGameStart += OnGameStart;
    }

    void Update() {

        // Fits Width into half the screen width and caps the scale at 1: a 400-wide screen with
        // Width 100 gives 2, which is clamped to 1.
        float scale = _MainCamera.ScreenExtents.width / Width / 2;

        if(scale > 1) {
            scale = 1;
        }

        transform.localScale = new Vector3(scale, scale, 1);
        transform.localPosition = new Vector3(0, _MainCamera.ScreenExtents.height / 3, 0);

        _BasePosition = transform.localPosition;

        // Each glow's alpha moves between 0 and 0.5 with period GlowTime, and the teal glow uses
        // the negated sine so it brightens as the white dims.
        var whiteBlend = (0.5f * (Mathf.Sin(Time.time / GlowTime * (Mathf.PI * 2)) + 1f)) / 2;
        WhiteGlow.color = new Color(1f, 1f, 1f, whiteBlend);

        var tealBlend = (0.5f * (-Mathf.Sin(Time.time / GlowTime * (Mathf.PI * 2)) + 1f)) / 2;
        TealGlow.color = new Color(1f, 1f, 1f, tealBlend);
    }

    void OnMove(float t) {

        var pivotOffset = new Vector3(-Width, 0f, 0f);

        transform.rotation = Quaternion.identity;
        transform.localPosition = _BasePosition;

        transform.RotateAround(_BasePosition + pivotOffset, Vector3.forward, Angle * t);
    }

    void OnMoveDone() {

        gameObject.SetActive(false);
    }

    void OnGameStart() {

        enabled = false;
        InterpolationHelper.StartInterpolation(this, 0.25f, OnMove, OnMoveDone);
    }
}
