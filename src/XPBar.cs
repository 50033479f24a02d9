/*
 * Animates an XP bar whose Percent holds the level plus progress: the integer part counts levels
 * and the fractional part sets the bar width. SetPercent sets a target, and after half a second
 * Update moves Percent toward it at SeekSpeed per second. Events fire when counting starts, when
 * each whole level is crossed and when the target is reached.
 */
using UnityEngine;

public class XPBar : MonoBehaviour {

	/// The max width of the xp bar.
	public int MaxWidth = 180;
	public float SeekSpeed = 1;
	public tk2dSlicedSprite SlicedSprite;
	private float _SeekTotal;
	public System.Action OnXPBarStart;
	public System.Action OnXPBarStartCounting;
	public System.Action OnXPBarEnd;
	public System.Action<float> OnXPBarRollOver;
	public XPCalc XPCalculator;
	private float _Delay = 0;

	public float Percent {
		get;
		private set;
	}

	public float TargetPercent {
		get;
		private set;
	}

	private void Start() {
		float fill = (XPCalculator.CurrentLevel - Mathf.Floor(XPCalculator.CurrentLevel));
		SlicedSprite.dimensions = new Vector2(MaxWidth * fill, SlicedSprite.dimensions.y);
		XPCalculator.OnLevelIncreased += OnLevelIncreased;
		Percent = XPCalculator.CurrentLevel;
	}

	private void Update() {
		if (_Delay > 0) {
			_Delay -= Time.deltaTime;
			if (_Delay <= 0) {
				if (OnXPBarStartCounting != null) {
					OnXPBarStartCounting();
				}
			}
		} else if (_SeekTotal > 0) {
			bool end = false;
			float seek = SeekSpeed * Time.deltaTime;
			// The last step is cut to what is left so Percent lands exactly on the target; with
			// 0.1 remaining and a step of 0.3, only 0.1 is added.
			if (seek > _SeekTotal) {
				seek = _SeekTotal;
				end = true;
			}
			_SeekTotal -= seek;
			float prevPercent = Percent;
			Percent += seek;
			float fill = (Percent-Mathf.Floor(Percent));
			SlicedSprite.dimensions = new Vector2(MaxWidth * fill, SlicedSprite.dimensions.y);
			// Moving from 2.9 to 3.1 changes the floor, so a rollover fires, and the bar width
			// restarts at 0.1 of MaxWidth.
			if ((Mathf.FloorToInt(prevPercent) != Mathf.FloorToInt(Percent))) {
				if (OnXPBarRollOver != null) {
					OnXPBarRollOver(Percent);
				}
			}
			if (end) {
				if (OnXPBarEnd != null) {
					OnXPBarEnd();
				}
			}
		}
	}

	public void SetPercent(float target) {
		// The delay and the start event happen only when no seek is running; a call during a seek
		// just changes the target.
		if (_SeekTotal <= 0) {
			_Delay = 0.5f;
			if (OnXPBarStart != null) {
				OnXPBarStart();
			}
		}
		TargetPercent = target;
		_SeekTotal = TargetPercent - Percent;
		if (_SeekTotal <= 0) {
			if (OnXPBarEnd != null) {
				OnXPBarEnd();
			}
		}
	}

	[ContextMenu("Seek50")]
	public void Seek50() {
		SetPercent(10.5f);
	}

	private void OnLevelIncreased(float level) {
		SetPercent(level);
	}
}
