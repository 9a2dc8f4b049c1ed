using System;

namespace EasyAnimate
{
	/// <summary>
	/// A timed state: onCompleted fires once duration has passed since StartTime.
	/// </summary>
	public class State<T>
	{
		public float StartTime;
		public float duration;
		public Action onCompleted;
	}
}
