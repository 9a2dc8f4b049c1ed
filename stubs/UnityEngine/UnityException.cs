// Stand-in for the Unity engine (UnityEngine): the engine's exception type.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException()
		{
		}

		public UnityException(string pMessage) : base(pMessage)
		{
		}
	}
}
