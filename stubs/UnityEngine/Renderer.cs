// Stand-in for the engine's renderers: they draw nothing, keep their state and tell scripts when they enter or leave the main camera's view.
using System.Linq;

namespace UnityEngine
{
	public partial class Renderer : Component
	{
		public bool enabled = true;
		public bool isVisible { get; private set; }

		/// <summary>The world box it covers: a unit square at the object, scaled with it, unless a subclass knows better.</summary>
		public virtual Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 1f));
			}
		}

		/// <summary>Sends OnBecameVisible and OnBecameInvisible to the objects whose renderers entered or left the main camera's view.</summary>
		internal static void CheckVisibility()
		{
			Camera cam = Camera.main;
			Rect view = cam == null ? default : cam.View;
			foreach (Renderer r in Engine.FindObjects(typeof(Renderer)).Cast<Renderer>().ToArray())
			{
				Bounds b = r.bounds;
				bool visible = cam != null && r.enabled && view.Overlaps(new Rect(b.min.x, b.min.y, b.size.x, b.size.y));
				if (visible == r.isVisible) continue;
				r.isVisible = visible;
				Engine.SendMessage(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}
}
