// Stand-in for the Unity engine (UnityEngine): a background scene load; done at the end of the frame.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
