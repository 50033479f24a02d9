using UnityEngine;

/// <summary>
/// Tilts the leaf graphic around Y by how far its facing points up.
/// </summary>
public class LeafGraphicRotation : MonoBehaviour {

	private Quaternion _BaseRotation;
	private Quaternion _TiltRotation;

	// Use this for initialization
	void Start () {
		_BaseRotation = Quaternion.Euler (0, 0, 270);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 up = new Vector3 (0, 1, 0);
		float dot = Vector3.Dot (up, this.transform.right);
		// dot runs from -1 to 1, so the tilt spans -60 to 60 degrees.
		_TiltRotation = Quaternion.Euler (0, dot * 60, 0);
		// Order matters: the base 270-degree Z turn is applied before the tilt.
		this.transform.localRotation = _BaseRotation * _TiltRotation;
	}
}
