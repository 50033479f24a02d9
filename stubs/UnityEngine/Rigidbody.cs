// Stand-in for the engine's 3D physics bodies and colliders: a free body moves by its velocity and gravity at each fixed step; no collisions.
namespace UnityEngine
{
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	/// <summary>A body that is not kinematic or asleep falls and moves by its velocity at each fixed step (mass 1).</summary>
	public partial class Rigidbody : Component
	{
		static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);
		bool _Kinematic, _Asleep;
		Vector3 _Velocity;
		public RigidbodyInterpolation interpolation;

		static Rigidbody() => Engine.OnFixedStep += () =>
		{
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>()) r.Step(Time.fixedDeltaTime);
		};

		public bool isKinematic
		{
			get => _Kinematic;
			set { _Kinematic = value; if (value) _Velocity = Vector3.zero; }
		}

		/// <summary>The force acts for one fixed step; where it acts (the spin it would give) is not modelled.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			if (_Kinematic) return;
			_Asleep = false;
			_Velocity += force * Time.fixedDeltaTime;
		}

		public void Sleep() { _Asleep = true; _Velocity = Vector3.zero; }
		public void WakeUp() => _Asleep = false;

		void Step(float dt)
		{
			if (_Kinematic || _Asleep) return;
			_Velocity += Gravity * dt;
			transform.position += _Velocity * dt;
		}
	}

	/// <summary>Nothing in the code sets a 2D body's velocity, so it only keeps its kinematic flag.</summary>
	public partial class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
	}

	public partial class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public partial class Component
	{
		public Collider collider => GetComponent<Collider>();
	}
}
