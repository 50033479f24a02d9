/*
 * Shows a meter at the touch point while the leaf controller is pressed, and hides it on release
 * or at the end of a run. Each frame its bars move up or down with the angle of the controller's
 * target vector.
 */
using UnityEngine;

public class TouchMeter : MonoBehaviour {

	public GameObject[] Bar;
	public GameObject Leaf;
	public LeafController LeafController;
	public Vector3 TouchOffset;
	public Game GameInstance;
	public float Height = 1.5f;

	void Awake() {
		LeafController.OnPressStart += OnPressStart;
		LeafController.OnPressEnd += OnPressEnd;
		GameInstance.EndRun += EndRun;
		gameObject.SetActive(false);
	}

	void Update() {
		float angle = Mathf.Atan2(LeafController.TargetVector.y, LeafController.TargetVector.x);
		// Dividing by pi/2 turns the angle into tilt: straight up gives 1, level gives 0 and
		// straight down gives -1, which Height then scales.
		float tilt = angle/(1.57079632679f);
		for (int i = 0; i < Bar.Length; i++) {
			Bar[i].transform.localPosition = new Vector3(Bar[i].transform.localPosition.x, tilt * Height, 0);
		}
	}

	void OnPressStart() {
		gameObject.SetActive(true);

		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		pos.z = transform.position.z;
		pos = pos + TouchOffset;
		transform.position = pos;
	}

	void OnPressEnd() {
		gameObject.SetActive(false);
	}

	void EndRun(Game.RunData runData) {
		gameObject.SetActive(false);
	}

}
