/*
 * Each frame the sign snaps back to its parent's position and is then clamped so it stays left of
 * the bottom-right anchor (less its width) and no lower than it. How far the clamp moved it picks
 * the skeleton animation.
 */
using UnityEngine;

public class WarningSign : MonoBehaviour {

	public GameObject BottomLeftAnchor;
	public GameObject BottomRightAnchor;

	private Vector3 _BasePosition;
	private float _Width = 0.75f;
	private SkeletonAnimation _SkeletonAnimation;
	private Transform _Transform;

	private float _BasePosDistance = 7.5f;

	private void Start() {
		_Transform = transform;
		_BasePosition = transform.position;
		_SkeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	void Update() {
		// Resetting the local position first makes _BasePosition the unclamped parent position,
		// undoing the previous frame's clamp.
		_Transform.localPosition = Vector3.zero;
		_Transform.rotation = Quaternion.identity;
		_BasePosition = _Transform.position;

		Vector3 pos = _BasePosition;

		if (pos.x + _Width > BottomRightAnchor.transform.position.x) {
			pos.x = BottomRightAnchor.transform.position.x - _Width;
		}
		
		if (pos.y < BottomRightAnchor.transform.position.y) {
			pos.y = BottomRightAnchor.transform.position.y;
		}
		
		// A clamp shift under 7.5 units selects animation "2" and a larger one selects "1"; the
		// name is assigned only when it differs, so a running animation is not restarted.
		float dist = Vector3.Distance(pos, _BasePosition);
		if (_SkeletonAnimation != null) {
			if (dist < _BasePosDistance) {
				if (_SkeletonAnimation.AnimationName != "2") {
					_SkeletonAnimation.AnimationName = "2";
				}
			} else {
				if (_SkeletonAnimation.AnimationName != "1") {
					_SkeletonAnimation.AnimationName = "1";
				}
			}
		}

		_Transform.position = new Vector3(pos.x, pos.y, 1);
	}
}
