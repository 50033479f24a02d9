/*
 * Places the camera relative to the leaf every frame. During the leaf's intro it snaps to a fixed
 * offset; once LeafIntro reports the intro finished, it eases toward the leaf with SmoothDamp.
 * Either way the position is clamped so the visible area stays inside the Minimum/Maximum bounds,
 * which are infinite by default. OnUpdatePosition then fires so listeners can react to the new
 * camera position. Orientation changes switch the tk2d auto-scale mode between fitting width and
 * fitting height.
 */
using UnityEngine;

public class CameraFollowLeaf : MonoBehaviour {

	public GameObject Leaf;
	public float MinimumX = Mathf.NegativeInfinity;
	public float MaximumX = Mathf.PositiveInfinity;
	public float MinimumY = Mathf.NegativeInfinity;
	public float MaximumY = Mathf.PositiveInfinity;

	private bool _Intro = true;
	private tk2dCamera _Cam;
	/// <summary>
	/// SmoothDamp needs its velocity carried from frame to frame to ease smoothly, so these persist
	/// as fields.
	/// </summary>
	private float _YVel = 0;
	private float _XVel = 0;
	private Transform _Transform;
	private Transform _LeafTransform;

	public System.Action OnUpdatePosition;

	void Start () {
		_Transform = GetComponent<Transform>();
		_Cam = GetComponent<tk2dCamera>();

		Leaf.GetComponent<LeafIntro>().OnLeafIntroFinished += OnLeafIntroFinished;

		_LeafTransform = Leaf.transform;

		SetOrientation();
		// This is a hack the positions the camera right first pass.
		Update();

		GetComponent<OrientationListener>().OnOrientationChanged += OnOrientationChanged;
	}

	private void SetOrientation()
	{
		float width = _Cam.ScreenExtents.width;
		float height = _Cam.ScreenExtents.height;

		// Landscape screens fit width; portrait or square screens fit height.
		if (width > height) {
			_Cam.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
		} else {
			_Cam.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
		}
	}

	private void OnOrientationChanged(bool val)
	{
		SetOrientation();
	}

	private void OnLeafIntroFinished()
	{
		_Intro = false;
	}
	
	void Update () {

		if (_Intro) 
		{
			// Intro target is the leaf shifted left by a third of the screen height and down by
			// half of it, then corrected by the extents' origin. Its z is replaced by the camera's
			// own z below.
			Vector3 newPos = _LeafTransform.position + new Vector3(-_Cam.ScreenExtents.height/3f, -_Cam.ScreenExtents.height/2, -10);
			newPos -= (Vector3)_Cam.ScreenExtents.position;
			newPos.z = _Transform.position.z;
			if (newPos.x < MinimumX) {
				newPos.x = MinimumX;
			}
			if (newPos.x + _Cam.ScreenExtents.width > MaximumX) {
				newPos.x = MaximumX - _Cam.ScreenExtents.width;
			}
			// Vertical bounds include the extents' y origin. Example: with MinimumY 0, an origin y
			// of -3 and newPos.y 1, the bottom edge would sit at -2. newPos.y therefore becomes 3,
			// and the bottom edge lands on 0.
			if (newPos.y + _Cam.ScreenExtents.position.y < MinimumY) {
				newPos.y = MinimumY - _Cam.ScreenExtents.position.y;
			}
			if (newPos.y + _Cam.ScreenExtents.height + _Cam.ScreenExtents.position.y > MaximumY) {
				newPos.y = MaximumY - _Cam.ScreenExtents.height - _Cam.ScreenExtents.position.y;
			}
			_Transform.position = newPos;
		}
		else
		{
			float timelag = 0.14f;
			Vector3 current = _Transform.position;
			// Follow target is one unit left of the leaf and half a screen height below it. Only
			// the leaf's x and y are used.
			Vector3 target = new Vector3(_LeafTransform.position.x, _LeafTransform.position.y) + new Vector3(-1,-_Cam.ScreenExtents.height/2, -10);
			target -= (Vector3)_Cam.ScreenExtents.position;
			
			float x = Mathf.SmoothDamp( current.x, target.x, ref _XVel, timelag );
			float y = Mathf.SmoothDamp( current.y, target.y, ref _YVel, timelag );
			
			Vector3 newPos = new Vector3( x, y, _Transform.position.z );

			if (newPos.x < MinimumX) {
				newPos.x = MinimumX;
			}
			if (newPos.x + _Cam.ScreenExtents.width > MaximumX) {
				newPos.x = MaximumX - _Cam.ScreenExtents.width;
			}
			if (newPos.y + _Cam.ScreenExtents.position.y < MinimumY) {
				newPos.y = MinimumY - _Cam.ScreenExtents.position.y;
			}
			if (newPos.y + _Cam.ScreenExtents.height + _Cam.ScreenExtents.position.y > MaximumY) {
				newPos.y = MaximumY - _Cam.ScreenExtents.height - _Cam.ScreenExtents.position.y;
			}
			_Transform.position = newPos;
		}

		// For the sparkles
		if (OnUpdatePosition != null) {
			OnUpdatePosition();
		}
	}

	/// <summary>
	/// Jumps straight to the leaf with no easing, two units to its left. Clamping here uses only
	/// the extents' size, not their origin as Update does.
	/// </summary>
	public void Teleport() 
	{
		Vector3 target = new Vector3(Leaf.transform.position.x, Leaf.transform.position.y) + new Vector3(-2, -_Cam.ScreenExtents.height/2, -10);
		
		target.z = transform.position.z;
		if (target.x < MinimumX) {
			target.x = MinimumX;
		}
		if (target.x + _Cam.ScreenExtents.width > MaximumX) {
			target.x = MaximumX - _Cam.ScreenExtents.width;
		}
		if (target.y < MinimumY) {
			target.y = MinimumY;
		}
		if (target.y + _Cam.ScreenExtents.height > MaximumY) {
			target.y = MaximumY - _Cam.ScreenExtents.height;
		}
		transform.position = target;
	}
}
