// Stand-in for the Unity engine (UnityEngine): makes a coroutine wait for some seconds of scaled time.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;

		public WaitForSeconds(float pSeconds)
		{
			_seconds = pSeconds;
		}
	}
}
