/*
 * Relaunches a wind gust just behind the leaf every Timer seconds, counting frame time in Update.
 */
using UnityEngine;

public class DuneWindController : MonoBehaviour {

	public Wind WindInstance;

	private Leaf _LeafInstance;

	private float _Timer;
	public float Timer = 8;
	public float TOffset = 0;

	private void Awake() {
		_LeafInstance = Leaf.Instance;
		_Timer = TOffset;
	}

	private void Update() {
		_Timer += Time.deltaTime;
		if (_Timer > Timer) {
			// Subtracting keeps any overshoot, and TOffset shifts the phase: with Timer 8 and
			// TOffset 3 the first gust comes after 5 seconds.
			_Timer -= Timer;
			WindInstance.transform.position = _LeafInstance.transform.position - new Vector3(5.12F, 0, 0);
			WindInstance.Fire();
		}
	}
}
