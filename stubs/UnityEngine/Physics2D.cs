// Stand-in for the engine's 2D physics: circle and box colliders in world space, and trigger enter and exit at each fixed step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Vector2 center { get => offset; set => offset = value; }
		internal Vector2 WorldCenter => transform.TransformPoint(offset);
		internal virtual Rect Box => new Rect(WorldCenter.x, WorldCenter.y, 0, 0);
		internal virtual bool Overlaps(Collider2D other) => other.Box.Overlaps(Box);
	}

	public partial class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
		internal override Rect Box { get { Vector2 c = WorldCenter; float r = WorldRadius; return new Rect(c.x - r, c.y - r, 2 * r, 2 * r); } }
		internal override bool Overlaps(Collider2D other)
		{
			Vector2 c = WorldCenter;
			float r = WorldRadius;
			if (other is CircleCollider2D o) return (o.WorldCenter - c).sqrMagnitude <= (r + o.WorldRadius) * (r + o.WorldRadius);
			Rect b = other.Box;
			var nearest = new Vector2(Mathf.Clamp(c.x, b.xMin, b.xMax), Mathf.Clamp(c.y, b.yMin, b.yMax));
			return (nearest - c).sqrMagnitude <= r * r;
		}
	}

	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Rect Box
		{
			get
			{
				Vector2 c = WorldCenter, s = Vector2.Scale(size, transform.lossyScale);
				s = new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
				return new Rect(c.x - s.x / 2, c.y - s.y / 2, s.x, s.y);
			}
		}
		internal override bool Overlaps(Collider2D other) => other is CircleCollider2D ? other.Overlaps(this) : base.Overlaps(other);
	}

	public partial struct Vector2
	{
		public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
	}

	public static partial class Physics2D
	{
		static readonly HashSet<(int, int)> _Ignored = new HashSet<(int, int)>();
		static readonly HashSet<(Collider2D, Collider2D)> _Touching = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>The host's collision matrix: pairs of layers whose colliders never meet.</summary>
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
		{
			if (ignore) { _Ignored.Add((a, b)); _Ignored.Add((b, a)); }
			else { _Ignored.Remove((a, b)); _Ignored.Remove((b, a)); }
		}

		internal static void Reset() { _Touching.Clear(); }

		/// <summary>Finds the overlapping pairs with a trigger among them; new pairs enter, ended pairs exit.</summary>
		internal static void Step()
		{
			// Sorted by the left edge of their boxes, so only colliders whose boxes meet along x are compared.
			var all = Engine.FindObjects(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.enabled)
				.Select(c => (c, box: c.Box)).OrderBy(p => p.box.xMin).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length && all[j].box.xMin <= all[i].box.xMax; j++)
				{
					Collider2D a = all[i].c, b = all[j].c;
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
					if (_Ignored.Contains((a.gameObject.layer, b.gameObject.layer)) || !a.Overlaps(b)) continue;
					now.Add((a, b));
				}
			foreach (var (a, b) in _Touching.ToArray())
				if (!now.Contains((a, b)) && !now.Contains((b, a)))
				{
					_Touching.Remove((a, b));
					if (a != null && b != null) Send(a, b, "OnTriggerExit2D");
				}
			foreach (var (a, b) in now)
				if (!_Touching.Contains((a, b)) && !_Touching.Contains((b, a)))
				{
					_Touching.Add((a, b));
					Send(a, b, "OnTriggerEnter2D");
				}
		}

		static void Send(Collider2D a, Collider2D b, string message)
		{
			To(a, b, message);
			if (b != null && a != null) To(b, a, message);
		}

		/// <summary>Trigger messages reach disabled behaviours too, on the collider's object and on the one that holds its Rigidbody2D.</summary>
		static void To(Collider2D c, Collider2D other, string message)
		{
			GameObject body = c.GetComponentInParent<Rigidbody2D>()?.gameObject;
			foreach (GameObject go in body == null || body == c.gameObject ? new[] { c.gameObject } : new[] { c.gameObject, body })
				foreach (Component m in go.Live.ToArray())
					if (m is MonoBehaviour mb && mb._Awoken && !mb._Destroyed && go.activeInHierarchy) Engine.Call(mb, message, other);
		}
	}
}
