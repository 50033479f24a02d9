/*
 * Plays a reveal in which a cracked panel bursts apart: Fire activates the object and returns the
 * coroutine so callers can wait on it. The coroutine resets the pieces, fades BG in to BaseColor
 * at full alpha, plays the charge sound and crack animation, then makes each piece's Rigidbody
 * dynamic and pushes it outward. Awake records each piece's starting pose for ResetPieces, and
 * BaseColor follows whichever SetPower icon reports a power.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PowerRevealExplode : MonoBehaviour {

    public GameObject[] Pieces;
    Dictionary<GameObject, Vector3> OriginPoints = new Dictionary<GameObject, Vector3>();
    Dictionary<GameObject, Quaternion> OriginRotation = new Dictionary<GameObject, Quaternion>();
    public tk2dSprite Cracks;
    public tk2dSprite BG;
    public Color BaseColor;
    public SetPower[] PowerIcons;
    public AnimationCurve BlendCurve;
    public SkeletonAnimation CrackAnimation;
    public AudioClip Charge;
    public AudioClip Explode;

    void Awake() {

        for(var i = 0; i < Pieces.Length; ++i) {

            this.OriginPoints[Pieces[i]] = Pieces[i].transform.localPosition;
            this.OriginRotation[Pieces[i]] = Pieces[i].transform.localRotation;
        }

        for(var i = 0; i < PowerIcons.Length; ++i) {

            PowerIcons[i].OnSetPower += OnSetPower;
        }
    }

    [ContextMenu("Fire")]
    public Coroutine Fire() {

        gameObject.SetActive(true);
        return StartCoroutine(_Fire());
    }

    IEnumerator _Fire() {

        this.ResetPieces();

        // The fade-in changes only alpha: BaseColor's RGB goes from alpha 0 to alpha 1.
        var fromColor = new Color(this.BaseColor.r, this.BaseColor.g, this.BaseColor.b, 0);
        var toColor = new Color(this.BaseColor.r, this.BaseColor.g, this.BaseColor.b, 1);
        this.BG.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.75f);

        // The fade-in is started but not awaited, so the crack animation and explosion happen
        // while the 0.75-second fade is still running; it is awaited further down.
        var fadeIn = InterpolationHelper.StartInterpolation(this, 0.75f, delegate(float t) {

            var delta = this.BlendCurve.Evaluate(t);
            var c = Color.Lerp(fromColor, toColor, delta);
            this.BG.color = c;

        });

        tk2dUIAudioManager.Instance.Play(this.Charge);

        this.CrackAnimation.gameObject.SetActive(true);
        this.CrackAnimation.state.SetAnimation(0, "animation", false);

        yield return new WaitForSeconds(0.5f);

        this.CrackAnimation.gameObject.SetActive(false);
        tk2dUIAudioManager.Instance.Play(this.Explode);

        for(var i = 0; i < Pieces.Length; ++i) {

            Pieces[i].GetComponent<Rigidbody>().isKinematic = false;

            // The direction is the piece's local offset normalized and turned into world space
            // with z set to -0.1; for example, a local (3, 4, 0) becomes (0.6, 0.8, 0) before the
            // transform.
            var dir = Pieces[i].transform.localPosition;
            dir.Normalize();
            dir = transform.TransformDirection(dir);
            dir.z = -0.1f;

            Pieces[i].GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
            // Applying the force 1 unit along z from the piece's position adds spin as well as
            // push.
            Pieces[i].GetComponent<Rigidbody>().AddForceAtPosition(dir * 2500f, Pieces[i].transform.position + new Vector3(0, 0, 1f));
        }

        // Once the fade-in has reached full alpha, settles to BaseColor's own alpha over 0.15
        // seconds.
        yield return fadeIn;
        fromColor = toColor;
        toColor = new Color(this.BaseColor.r, this.BaseColor.g, this.BaseColor.b, this.BaseColor.a);

        InterpolationHelper.StartInterpolation(this, 0.15f, delegate(float t) {

            var delta = this.BlendCurve.Evaluate(t);
            var c = Color.Lerp(fromColor, toColor, delta);
            this.BG.color = c;

        });

        yield return 0;
    }

    void OnSetPower(SetPower power) {

        this.BaseColor = power.BaseColor;
    }

    public void SetColor(Color c) {

        this.BaseColor = c;
    }

    /// <summary>
    /// Needs every entry of Pieces to have been recorded in Awake, or the dictionary lookups fail.
    /// </summary>
    public void ResetPieces() {

        for(var i = 0; i < Pieces.Length; ++i) {

            Pieces[i].GetComponent<Rigidbody>().isKinematic = true;
            Pieces[i].transform.localPosition = OriginPoints[Pieces[i]];
            Pieces[i].transform.localRotation = OriginRotation[Pieces[i]];
        }
    }
}
