// Stand-in for the engine's audio: sources keep their clip, volume, pitch and playing state, and print when a clip starts or stops; nothing is heard.
namespace UnityEngine
{
	public partial class AudioClip : Object { }

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		/// <summary>Starts the clip when the source first becomes active, as the engine does.</summary>
		public bool playOnAwake;
		internal bool _Awoken;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Say("plays"); }
		public void Stop() { if (isPlaying) Say("stops"); isPlaying = false; }

		/// <summary>Sound is part of what a player notices: printed as texts are, with the object's path and the clip.</summary>
		void Say(string what) => Debug.Log("[" + Engine.Path(gameObject) + "] " + what + " " + (clip != null ? clip.name : "nothing") + (AudioListener.volume > 0 ? "" : " (muted)"));
	}

	public partial class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
