// Stand-in for the tk2d toolkit's camera and camera anchor: the visible world rectangle from the screen size and the scale mode.
using UnityEngine;

public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode { None, FitWidth, FitHeight, FitVisible, StretchToFit }
	public AutoScaleMode autoScaleMode = AutoScaleMode.FitHeight;
}

public class tk2dCamera : MonoBehaviour
{
	/// <summary>The size the art is laid out for, in pixels, and the pixels in one world unit.</summary>
	public float nativeResolutionWidth = 640, nativeResolutionHeight = 1136, pixelsPerMeter = 100;
	public tk2dCameraResolutionOverride CurrentResolutionOverride = new tk2dCameraResolutionOverride();

	/// <summary>The tk2d camera on the main camera, else the first live one.</summary>
	public static tk2dCamera Instance
	{
		get
		{
			Camera m = Camera.main;
			tk2dCamera c = m != null ? m.GetComponent<tk2dCamera>() : null;
			return c != null ? c : FindObjectOfType<tk2dCamera>();
		}
	}

	/// <summary>The visible world rectangle relative to the camera's position (centred on it); the camera's
	/// orthographic size is kept to match.</summary>
	public Rect ScreenExtents
	{
		get
		{
			float sw = Mathf.Max(1, Screen.width), sh = Mathf.Max(1, Screen.height);
			float nw = nativeResolutionWidth, nh = nativeResolutionHeight, w, h;
			switch (CurrentResolutionOverride.autoScaleMode)
			{
				case tk2dCameraResolutionOverride.AutoScaleMode.FitWidth: w = nw; h = nw * sh / sw; break;
				case tk2dCameraResolutionOverride.AutoScaleMode.FitHeight: h = nh; w = nh * sw / sh; break;
				case tk2dCameraResolutionOverride.AutoScaleMode.FitVisible:
					float s = Mathf.Min(sw / nw, sh / nh); w = sw / s; h = sh / s; break;
				case tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit: w = nw; h = nh; break;
				default: w = sw; h = sh; break;
			}
			w /= pixelsPerMeter; h /= pixelsPerMeter;
			Camera cam = GetComponent<Camera>();
			if (cam != null) cam.orthographicSize = h / 2;
			return new Rect(-w / 2, -h / 2, w, h);
		}
	}

	/// <summary>The visible size in world units, as the callers lay the menus out with it.</summary>
	public Vector2 ScaledResolution => ScreenExtents.size;

	void Awake() => _ = ScreenExtents;
	void Update() => _ = ScreenExtents;
}

/// <summary>Keeps its object at a corner, edge or centre of its camera's view, plus an offset in pixels.</summary>
public class tk2dCameraAnchor : MonoBehaviour
{
	public tk2dBaseSprite.Anchor AnchorPoint = tk2dBaseSprite.Anchor.UpperLeft;
	public Vector2 AnchorOffsetPixels;
	public Camera AnchorCamera;

	void Start() => LateUpdate();

	void LateUpdate()
	{
		tk2dCamera cam = AnchorCamera != null ? AnchorCamera.GetComponent<tk2dCamera>() : tk2dCamera.Instance;
		if (cam == null) return;
		Rect r = cam.ScreenExtents;
		int a = (int)AnchorPoint;
		Vector3 c = cam.transform.position;
		transform.position = new Vector3(c.x + r.x + r.width * (a % 3) / 2f + AnchorOffsetPixels.x / cam.pixelsPerMeter,
			c.y + r.y + r.height * (a / 3) / 2f + AnchorOffsetPixels.y / cam.pixelsPerMeter, transform.position.z);
	}
}
