/*
 * On each physics step where the leaf faces upward, it raises OnMaxHeightReached if the floating
 * timer is spent and the speed is below Leaf.MinSpeed. Otherwise it refills _TurnJuice by the step
 * time, clamped to 0–1. The event is raised on every such step, not just once.
 */
using UnityEngine;

public class LeafMaxHeight : MonoBehaviour {

	public System.Action OnMaxHeightReached;

	private Leaf _LeafInstance;
	private LeafController _LeafController;
	private float _TurnJuice = 1.0f;

	// Use this for initialization
	void Start () {
		_LeafInstance = this.GetComponent <Leaf>();
		_LeafController = this.GetComponent <LeafController>();
	}

	void FixedUpdate () {
		Vector3 direction = this.transform.right;
		Vector3 cutVelocity = _LeafInstance.Velocity;
		if (direction.y > 0) {
			if (_LeafInstance.FloatingTimer <= 0 && _LeafInstance.Speed < Leaf.MinSpeed) {
				if (OnMaxHeightReached != null) {
					OnMaxHeightReached ();
				}
			} else {
				_TurnJuice += Time.fixedDeltaTime;
				_TurnJuice = Mathf.Clamp (_TurnJuice, 0, 1.0f);
			}
		}
	}
}
