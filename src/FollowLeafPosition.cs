/*
 * Keeps this object at the leaf's position plus Offset, leading it along x by the leaf's x
 * velocity times SpeedScale. The update runs from a FastUpdate subscription that Awake takes and
 * OnDestroy releases.
 */
using UnityEngine;

public class FollowLeafPosition : MonoBehaviour {

	private Leaf _Follow;
	public Vector3 Offset;

	private FastUpdate.Interpolation _Index;

	public float SpeedScale = 1f;

	private void Awake() {
		_Follow = Leaf.Instance;
		if (GlobalGameObject.GGO<FastUpdate>.Exists()) {
			_Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(FastUpdate);
		}
	}

	private void OnDestroy() {
		if (GlobalGameObject.GGO<FastUpdate>.Exists()) {
			GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(_Index);
		}
	}
	
	private void FastUpdate() {
		if (_Follow != null) {
			// Only x is led; y and z follow the leaf plus Offset.
			Vector3 v = new Vector3 (_Follow.Velocity.x * SpeedScale, 0, 0);
			transform.position = 
				_Follow.transform.position + Offset + v;
		}
	}
}
