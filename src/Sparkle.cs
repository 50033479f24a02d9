using UnityEngine;

/// <summary>
/// Fades in as the right camera edge nears its trigger x, and reports itself for respawn once off
/// the left.
/// </summary>
public class Sparkle : MonoBehaviour {

	private tk2dSprite _Sprite;

	public System.Action<Sparkle> OnRecycle;

	private float _Trigger = 0;
	private float _X = 0;
	private const float _Sensitivity = 1;
	
	void Awake()
	{
		_Sprite = GetComponent<tk2dSprite>();
	}

	public void Spawn(float x, float y, float trigger)
	{
		transform.position = new Vector3(x, y, transform.position.z);
		_X = x;
		_Trigger = trigger;
	}

	public void UpdatePosition(float x, float left, float right)
	{
		// Check if we are off-screen first
		// Tests the spawn x, not the current position.
		if (_X < left) {
			Recycle();
			return;
		}

		// Screen Width
		float screenWidth = right - left;
		float rightCameraEdge = x + screenWidth/2;

		// Check close distance
		if (rightCameraEdge < _Trigger-_Sensitivity) {
			return;
		}

		// Check far distance
		if (rightCameraEdge > _Trigger+_Sensitivity) {
			return;
		}

		float distance = Mathf.Abs(_Trigger - rightCameraEdge);

		// Camera is behind
		if (_Trigger-_Sensitivity > rightCameraEdge) {
			Recycle();
			return;
		}

		float alpha = 1-Mathf.Clamp01(distance/_Sensitivity);
		// Below this alpha the colour is left unchanged.
		if (alpha > 0.01f) {
			_Sprite.color = new Color(1,1,1, alpha);
		}
	}

	void Recycle()
	{
		// Made invisible before the pool respawns it.
		_Sprite.color = new Color(1,1,1,0);
		if (OnRecycle!=null) {
			OnRecycle(this);
		}
	}
}
