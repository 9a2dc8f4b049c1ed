// Stand-in for the Unity engine (UnityEngine): a particle system that is alive for its duration (real time) after Play.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool _playing;
		float _startTime;

		public ParticleSystem()
		{
			duration = 5f;
		}

		public float duration { get; set; }

		public bool IsAlive(bool pWithChildren)
		{
			return _playing && Time.realtimeSinceStartup - _startTime < duration;
		}

		public void Play()
		{
			_playing = true;
			_startTime = Time.realtimeSinceStartup;
		}

		public void Stop() { Stop(true); }

		public void Stop(bool pWithChildren)
		{
			_playing = false;
		}

		public void Clear() { }
	}
}
