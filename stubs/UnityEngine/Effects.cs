// Stand-in for the engine's particle systems and animators: they keep the state the code sets and draw nothing.
namespace UnityEngine
{
	public partial class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren = true) => Set(true, withChildren);
		public void Stop(bool withChildren = true) => Set(false, withChildren);
		/// <summary>Fast-forwards the effect and leaves it paused, as the engine does.</summary>
		public void Simulate(float t) => isPlaying = false;

		void Set(bool playing, bool withChildren)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
				p.isPlaying = playing;
		}
	}

	public partial struct AnimatorStateInfo
	{
		/// <summary>Plays of the current state so far: 1 is one whole play.</summary>
		public float normalizedTime;
	}

	/// <summary>Each state lasts one second; a trigger starts the next state.</summary>
	public partial class Animator : Behaviour
	{
		float _Start, _Extra;

		public void SetTrigger(string name) { _Start = Time.time; _Extra = 0f; }
		public void Update(float deltaTime) => _Extra += deltaTime;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
			new AnimatorStateInfo { normalizedTime = Time.time - _Start + _Extra };
	}
}
