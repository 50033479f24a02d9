/*
 * Runs a blade animation on a repeating 3-second cycle. FastUpdate advances _Timer scaled by
 * TimeScale, wraps it, sets the local y from SwitchBladeAnimation, and once per cycle triggers the
 * fire sound after 1 second and the charge sound after 2.26. Sounds play only when UseSFX is set
 * and a camera currently sees the object.
 */
using UnityEngine;

public class SwitchBlade : MonoBehaviour
{
	private const float _FireTime = 1f;
	private const float _ChargeTime = 2.26f;

	public AudioClip Charge;
	public AudioClip Fire;

	private float _SwitchBladeMax = 3f;
	public AnimationCurve SwitchBladeAnimation;

	private float _Timer;

	private bool _Visible;
	private bool _Fired = false;
	private bool _Charged = false;

	private FastUpdate.Interpolation _Index;

	public float TimeScale = 1f;

	public bool UseSFX = true;

	private void Awake()
	{		
		
		if(GlobalGameObject.GGO<FastUpdate>.Exists())
		{
			_Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(FastUpdate);
		}
	}

	private void OnDestroy()
	{
		if(GlobalGameObject.GGO<FastUpdate>.Exists())
		{
			GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(_Index);
		}
	}

	public void OnCharge()
	{
		if(UseSFX && _Visible)
		{
			tk2dUIAudioManager.Instance.Play(Charge);
		}
	}

	public void OnFire()
	{
		if(UseSFX && _Visible)
		{
			tk2dUIAudioManager.Instance.Play(Fire);
		}
	}

	private void FastUpdate()
	{

		_Timer += Time.deltaTime * TimeScale;
		// A loop rather than an if wraps even when one frame spans several cycles, and each wrap
		// rearms both sounds; e.g. 2.9 plus 0.2 gives 3.1, which wraps to 0.1.
		while(_Timer > _SwitchBladeMax)
		{
			_Timer -= _SwitchBladeMax;
			_Fired = false;
			_Charged = false;
		}



		float y = SwitchBladeAnimation.Evaluate(_Timer);

		if(_Timer > _FireTime && !_Fired)
		{
			_Fired = true;
			OnFire();
		}

		if(_Timer > _ChargeTime && !_Charged)
		{
			_Charged = true;
			OnCharge();
		}

		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x, y, pos.z);
	}

	private void OnBecameVisible()
	{
		_Visible = true;
	}

	private void OnBecameInvisible()
	{
		_Visible = false;
	}

	private void OnEnable()
	{
		_Index.Enabled = true;
	}

	private void OnDisable()
	{
		_Index.Enabled = false;
	}

}
