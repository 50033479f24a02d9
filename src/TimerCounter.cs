/*
 * Shows the hoop timer as text during runs in any mode other than Normal. It listens for mode
 * changes, run start and end, and the leaf's hoop timer, and stays hidden otherwise. Each timer
 * change restyles the text: it pulses and reddens below 5, and flashes when time is added.
 */
using UnityEngine;
using TMPro;

public class TimerCounter : MonoBehaviour {

	private float _LastT = 11;
	private Vector3 _DefaultPos;

	public Transform Bonus;
	public Game GameInstance;
	public Leaf Leaf;
	public TextMeshPro Mesh;
	private bool _TimerActive;

	public Transform Middle;

	Color blue = new Color(0.6f, 0.8f, 1f);

	void Awake() {
		_DefaultPos = transform.localPosition;
		GameInstance.OnSetMode += OnSetMode;
		Leaf.OnHoopTimerChanged += OnHoopTimerChanged;
		GameInstance.EndRun += EndRun;
		GameInstance.StartRun += StartRun;
		gameObject.SetActive(false);
	}

	void OnSetMode(Game.Mode mode) {
		if (mode == Game.Mode.Normal) {
			_TimerActive = false;
		} else {
			_TimerActive = true;
		}
	}

	void OnHoopTimerChanged(float t) {
		if (t < 5) {
			// calm is 1 at t=5 and 0 at t=2, and goes negative below 2; both Lerps clamp it, so
			// below 2 the swing stays 0.75 and the colour stays red.
			float calm = ((t-2)/3);
			float springMagnitude = Mathf.Lerp(0.75f,0.5f,calm);
			// pulse is the fractional part, so the text swells once per second; at t=3.5, calm is
			// 0.5, the swing is 0.625 and fontSize is 8*(1+0.5*0.625*2)=13.
			float pulse = (t-Mathf.Floor(t));
			float scaleFactor = 1+pulse*springMagnitude*2;
			Mesh.fontSize = 8*scaleFactor;
			Mesh.color = Color.Lerp(Color.red, Color.white, calm);
			transform.position = Middle.position;
		} else {
			Mesh.fontSize = 3;
			transform.localPosition = _DefaultPos;
			// A rise in t means time was added, which plays a quarter-second blue-to-white flash
			// while the scale shrinks back to 1.
			if (_LastT < t) {
				InterpolationHelper.StartInterpolationFast(this, 0.25f, OnUpdate);
			}
		}

		if (t < 0) {
			Mesh.text = "0";
		} else {
			Mesh.SetText("{0:2}", t);
		}

		_LastT = t;
	}

	void OnUpdate(float t) {
		float eased = Mathf.SmoothStep(0,1, t);
		Mesh.color = Color.Lerp(blue, Color.white, t);

		transform.localScale = new Vector3(1+(1-eased)*0.25f, 1+(1-eased)*0.25f, 1);
	}

	void EndRun(Game.RunData runData) {
		gameObject.SetActive(false);
	}

	void StartRun() {
		gameObject.SetActive(_TimerActive);
		transform.localScale = Vector3.one;
		Mesh.color = Color.white;
		// Resetting to 11 means the first value of a run counts as a rise only if it is above 11.
		_LastT = 11;
	}
}
