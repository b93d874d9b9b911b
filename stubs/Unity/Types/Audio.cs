// Stand-in for Unity's AudioClip and AudioSource (UnityEngine); no sound is played: the source keeps its clip,
// settings and playing state.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		AudioClip() { }

		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length => frequency > 0 ? (float)samples / frequency : 0f;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		/// <summary>True after Play (with a clip) until Stop or Pause.</summary>
		public bool isPlaying { get; private set; }
		/// <summary>The last clip given to PlayOneShot and its volume scale.</summary>
		public AudioClip lastOneShotClip { get; private set; }
		public float lastOneShotVolume { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
				return;
			lastOneShotClip = clip;
			lastOneShotVolume = volumeScale;
		}
	}
}
