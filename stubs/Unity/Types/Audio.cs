// Stand-in for Unity's AudioClip and AudioSource (UnityEngine); no sound is played: the source keeps its clip,
// settings and playing state.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		/// <summary>True after Play (with a clip) until Stop or Pause.</summary>
		public bool isPlaying { get; private set; }
		/// <summary>The last clip given to PlayOneShot and its volume scale.</summary>
		public AudioClip lastOneShotClip { get; private set; }
		public float lastOneShotVolume { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
				return;
			lastOneShotClip = clip;
			lastOneShotVolume = volumeScale;
		}
	}
}
