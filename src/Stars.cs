/*
 * On each camera position update, sets this object's y to YOffset and leaves its x and z
 * unchanged. It subscribes through the CameraFollowLeaf on the main camera.
 */
using UnityEngine;

public class Stars : MonoBehaviour {

	public float YOffset;
	Transform _Follow;
	FastUpdate.Interpolation _Index;
	private GameObject _Camera;

	void Awake () {
		if (Camera.main!=null) {
			_Camera = Camera.main.gameObject;
		}

		if (_Camera!=null)
		{
			_Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition += OnUpdatePosition;

		}
	}

	void OnDestroy()
	{
		if (_Camera!=null)
		{
			_Camera.GetComponent<CameraFollowLeaf>().OnUpdatePosition -= OnUpdatePosition;
		}
	}

	void OnUpdatePosition()
	{
		transform.position = new Vector3(transform.position.x, YOffset, transform.position.z);
	}
}
