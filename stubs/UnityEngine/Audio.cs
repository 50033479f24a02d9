// Stand-in for the engine's audio: sources keep their clip, volume, pitch and playing state; nothing is heard.
namespace UnityEngine
{
	public partial class AudioClip : Object { }

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public partial class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
