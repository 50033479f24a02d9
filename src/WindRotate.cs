/*
 * Spins this object about the x axis through a FastUpdate subscription that runs only while the
 * component is enabled, because OnEnable and OnDisable switch it.
 */
using UnityEngine;

public class WindRotate : MonoBehaviour {

	public float Factor;

	private Transform _Transform;

	private FastUpdate.Interpolation _Index;

	private void Awake() {
		_Transform = GetComponent<Transform>();
		if (GlobalGameObject.GGO<FastUpdate>.Exists()) {
			_Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(FastUpdate);
			_Index.Enabled = false;
		}
	}

	private void OnDestroy() {
		if (GlobalGameObject.GGO<FastUpdate>.Exists()) {
			GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(_Index);
		}
	}

	private void FastUpdate() {
		// Dividing by 0.02 makes Factor degrees per 0.02-second step; for example, Factor 1 gives
		// 50 degrees per second.
		_Transform.Rotate(Vector3.right, Factor * Time.deltaTime / 0.02f);
	}

	private void OnEnable() {
		_Index.Enabled = true;
	}

	private void OnDisable() {
		_Index.Enabled = false;
	}
}
