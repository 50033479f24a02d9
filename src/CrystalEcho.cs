/*
 * Loops a pulse that grows from FromScale to ToScale and fades out over each ScaleTime period, and
 * plays its clip at each wrap while it is on screen. Any wisp that enters it turns Black. The
 * per-frame step runs through the shared FastUpdate subscription, which OnEnable and OnDisable
 * switch on and off.
 */
using UnityEngine;

public class CrystalEcho : MonoBehaviour
{
	public AnimationCurve BlendCurve;

	public tk2dSprite Sprite;

	public float ScaleTime = 1f;

	public float FromScale;

	public float ToScale = 2f;

	private float _Time;

	private AudioSource _Source;

	private bool _Visible;

	private FastUpdate.Interpolation _Index;

	private void Awake()
	{
		_Source = GetComponent<AudioSource>();
		if (GlobalGameObject.GGO<FastUpdate>.Exists())
		{
			_Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(FastUpdate);
		}
	}

	private void OnDestroy()
	{
		if (GlobalGameObject.GGO<FastUpdate>.Exists())
		{
			GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(_Index);
		}
	}

	private void FastUpdate()
	{
		_Time += Time.deltaTime;
		if (_Time > ScaleTime)
		{
			if (_Source != null && _Visible)
			{
				tk2dUIAudioManager.Instance.Play(_Source.clip);
			}
			// Subtracting instead of zeroing keeps the overshoot, so the loop stays in step with
			// elapsed time.
			_Time -= ScaleTime;
		}
		float t = _Time / ScaleTime;
		float blend = BlendCurve.Evaluate(t);
		base.transform.localScale = Vector3.Lerp(new Vector3(FromScale, FromScale, FromScale), new Vector3(ToScale, ToScale, ToScale), blend);
		// Alpha falls as the blend rises: a blend of 0.25 gives alpha 0.75.
		float alpha = Mathf.Lerp(1f, 0f, blend);
		Color color = Sprite.color;
		color.a = alpha;
		Sprite.color = color;
	}

	public void OnWispEnter(Wisp wisp)
	{
		wisp.ChangeType(Wisp.WispType.Black);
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
