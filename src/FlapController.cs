/*
 * On each flap from the LeafController, adds speed to the leaf in proportion to the stored flap
 * charge, doubled when a wisp was hit within the last quarter second. It then cuts the charge,
 * briefly swells the leaf object and plays a flap sound pitched higher the more the charge is
 * drained. Update refills the charge every frame.
 */
using System;
using UnityEngine;

public class FlapController : MonoBehaviour
{
	public float MaximumFlap = 1f;

	public float RechargeRate = 1f;

	public float MaximumFlapAmount = 1f;

	public float CutAmount = 0.5f;

	public float ScaleAmount = 2f;

	private float _CurrentFlapTimer;

	private Leaf _Leaf;

	public GameObject LeafObject;

	public AnimationCurve BlendCurve;

	private Vector3 _BaseBumpScale;

	private Action<float> _OnBumpUpdate;

	private Action _OnBumpDone;

	public AudioSource[] Flap;

	private LeafWispTime _WispTime;

	public Action<float> BoostBump;

	private void Start()
	{
		_CurrentFlapTimer = MaximumFlap;
		_Leaf = GetComponent<Leaf>();
		GetComponent<LeafController>().OnFlap += OnFlap;
		_BaseBumpScale = LeafObject.transform.localScale;
		_OnBumpDone = OnBumpDone;
		_OnBumpUpdate = OnBumpUpdate;
		_WispTime = GetComponent<LeafWispTime>();
	}

	private void Update()
	{
		// Recharges at RechargeRate units per second and is capped at MaximumFlap.
		_CurrentFlapTimer += Time.deltaTime * RechargeRate;
		_CurrentFlapTimer = Mathf.Clamp(_CurrentFlapTimer, 0f, MaximumFlap);
	}

	private void OnBumpUpdate(float t)
	{
		float time = BlendCurve.Evaluate(t);
		// The swell is sized by the charge read at each update, which is after the cut, not by the
		// charge that was spent.
		LeafObject.transform.localScale = Vector3.Lerp(_BaseBumpScale, _BaseBumpScale + _BaseBumpScale * ScaleAmount * _CurrentFlapTimer / MaximumFlap, time);
	}

	private void OnBumpDone()
	{
		OnBumpUpdate(1f);
	}

	private void OnFlap()
	{
		if (_Leaf.enabled)
		{
			// Example: a charge of 0.5 out of MaximumFlap 1, with MaximumFlapAmount 1, gives 0.5,
			// or 1 after a recent wisp hit; BoostBump listeners receive the undoubled value.
			float boost = _CurrentFlapTimer / MaximumFlap * MaximumFlapAmount;
			if (Time.time - _WispTime.LastHit < 0.25f)
			{
				if (BoostBump != null)
				{
					BoostBump(boost);
				}
				boost *= 2f;
			}
			_Leaf.Speed += boost;
			_CurrentFlapTimer *= CutAmount;
			InterpolationHelper.StartInterpolationFast(this, 0.1f, _OnBumpUpdate, _OnBumpDone);
			// b rises as the charge drains: a full charge cut by CutAmount 0.5 gives b 0.5 and
			// pitch 1.25.
			float b = 1f - _CurrentFlapTimer / MaximumFlap;
			if (Flap.Length > 0)
			{
				int index = UnityEngine.Random.Range(0, Flap.Length);
				Flap[index].pitch = 1f + b / 2f;
				Flap[index].Play();
			}
		}
	}
}
