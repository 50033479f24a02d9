/*
 * During the lightning power's phase, keeps a bug circling the leaf at _CurrentRadius. The radius
 * grows to MaxRadius over half a second at power start and shrinks to zero at power end, after
 * which the object is deactivated. Black or red wisps given to OnWispEnter play a sound and fire
 * the lightning effect. They are also reported to the leaf's OnWispHit with hit false and then
 * recycled.
 */
using UnityEngine;

public class LightningBug : MonoBehaviour {

	public Transform Leaf;
	public Lightning LightningEffect;

	public float MaxRadius = 1.0f;
	public float Offset;
	public float TimeMultiply = 1.0f;
	public Leaf LeafInstance;
	public AudioClip FireSound;

	private float _Timer;
	private float _CurrentRadius = 1.0f;

	// Use this for initialization
	void Awake () {
		// The handlers are attached before the object is deactivated, so OnPowerStart can switch
		// it back on later.
		_CurrentRadius = 0.0f;
		LeafInstance.GetComponent<LeafLightning>().OnPowerStart += OnPowerStart;
		LeafInstance.GetComponent<LeafLightning>().OnPowerEnd += OnPowerEnd;
		this.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		_Timer += Time.deltaTime * TimeMultiply;
		float x = Mathf.Cos (_Timer + Offset) * _CurrentRadius;
		float y = Mathf.Sin (_Timer + Offset) * _CurrentRadius;
		this.transform.position = Leaf.position + new Vector3 (x, y, 0.0f);
	}

	public void OnWispEnter (Wisp wisp) {
		if (wisp.Type == Wisp.WispType.Black || wisp.Type == Wisp.WispType.Red) {
			tk2dUIAudioManager.Instance.Play (FireSound);
			LightningEffect.Fire (wisp.transform.position, null);
			if (LeafInstance.OnWispHit != null) {
				// LeafGhost and LeafLightning reset their green streaks on red or black hits
				// whatever the hit flag is, so a wisp cleared here still breaks those streaks.
				LeafInstance.OnWispHit (wisp, false);
			}
			wisp.Recycle ();
		}
	}

	private void IntroIn (float t) {
		_CurrentRadius = Mathf.Lerp (0.0f, MaxRadius, t);
	}

	private void Outro (float t) {
		_CurrentRadius = Mathf.Lerp (MaxRadius, 0.0f, t);
	}

	private void OutroDone () {
		this.gameObject.SetActive (false);
	}

	void OnPowerStart () {
		this.gameObject.SetActive (true);
		InterpolationHelper.StartInterpolation (this, 0.5f, IntroIn);
	}

	void OnPowerEnd () {
		this.gameObject.SetActive (true);
		InterpolationHelper.StartInterpolation (this, 0.5f, Outro, OutroDone);
	}
}
