/*
 * Pins a warning sprite to the camera's right screen edge and fades it in as the player nears the
 * parent object. Alpha follows BlendCurve over the remaining distance and is capped at half
 * opacity. Alpha is reset to zero on Awake, enable and disable.
 */
using UnityEngine;
using System.Collections;

public class WarningStrip : MonoBehaviour {

	public tk2dSprite Sprite;
	public AnimationCurve BlendCurve;
	public float FadeDistance = 30;

	private Transform _Transform;
	private GameObject _Player;
	
	private void Awake() {
		Color c = Sprite.color;
		c.a = 0;
		Sprite.color = c;
		_Transform = GetComponent<Transform>();
		if (Leaf.Instance != null) {
			_Player = Leaf.Instance.gameObject;
		}
	}

	private IEnumerator Start() {
		if (Leaf.Instance != null) {
			_Player = Leaf.Instance.gameObject;
		}
		yield return new WaitForFixedUpdate();
		if (Leaf.Instance != null) {
			_Player = Leaf.Instance.gameObject;
		}
	}

	private void Update() {
		if (tk2dCamera.Instance != null) {
			_Transform.position = 
				new Vector3(tk2dCamera.Instance.transform.position.x + 
				            tk2dCamera.Instance.ScreenExtents.width + 
				            tk2dCamera.Instance.ScreenExtents.x, 
				            transform.position.y, transform.position.z);
		}

		if (_Player != null) {
			// The distance is measured to a point 5 units before the parent; once the player
			// passes that point, alpha is left as it was.
			float distance = 
				_Transform.parent.position.x - 5 - _Player.transform.position.x;

			if (distance >= 0) {
				// For example, distance 15 with FadeDistance 30 evaluates the curve at 0.5 and
				// halves the result.
				float normD = Mathf.Clamp01(distance / FadeDistance);
				float alphaChannel = BlendCurve.Evaluate(normD) * 0.5f;
				Color c = Sprite.color;
				c.a = alphaChannel;
				Sprite.color = c;
			}
		}
	}

	void OnDisable() {
		Color c = Sprite.color;
		c.a = 0;
		Sprite.color = c;
	}

	void OnEnable() {
		if (_Player != null && _Transform != null && _Transform.parent != null) {
			// On enable, FadeDistance becomes the current gap clamped to 0..14, so the fade spans
			// whatever distance is left.
			FadeDistance = Mathf.Clamp(_Transform.parent.position.x - 5 - _Player.transform.position.x, 0, 14);
		}


		Color c = Sprite.color;
		c.a = 0;
		Sprite.color = c;
	}
}
