// Stand-in for the Unity engine (UnityEngine): a sound source that keeps its settings; a clip "plays" for its length in real time.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool _playing;
		float _startTime;

		public AudioSource()
		{
			volume = 1f;
			pitch = 1f;
			playOnAwake = true;
		}

		public AudioClip clip { get; set; }
		public float volume { get; set; }
		public float pitch { get; set; }
		public float pan { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; }

		public bool isPlaying
		{
			get { return _playing && clip != null && (loop || Time.realtimeSinceStartup - _startTime < clip.length); }
		}

		public void Play()
		{
			_playing = true;
			_startTime = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			_playing = false;
		}

		public void PlayOneShot(AudioClip pClip) { }
	}
}
