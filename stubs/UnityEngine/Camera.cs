// Stand-in for the engine's camera: an orthographic view of the world that maps screen and viewport points.
namespace UnityEngine
{
	public enum TransparencySortMode { Default, Perspective, Orthographic }

	public partial class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public TransparencySortMode transparencySortMode;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.FindObjects(typeof(Camera)))
					if (o is Camera c && c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		public float aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;

		/// <summary>The world rectangle that the camera sees.</summary>
		public Rect View
		{
			get
			{
				Vector3 p = transform.position;
				float h = orthographicSize, w = h * aspect;
				return new Rect(p.x - w, p.y - h, 2 * w, 2 * h);
			}
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Rect r = View;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, transform.position.z + v.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Rect r = View;
			return new Vector3((w.x - r.x) / r.width, (w.y - r.y) / r.height, w.z - transform.position.z);
		}
	}
}
