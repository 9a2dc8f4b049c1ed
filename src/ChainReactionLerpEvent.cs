using System;
using UnityEngine;

namespace Hello.ChainReaction
{
	/// <summary>
	/// Chain step that moves a value from one end to the other over real seconds, ending exactly on the target.
	/// </summary>
	public class ChainReactionLerpEvent<T> : IChainReactionEvent
	{
		T _from;
		T _to;
		float _duration;
		Func<T, T, float, T> _lerp;
		Action<T> _onChange;

		bool _started;
		float _startTime;

		public ChainReactionLerpEvent( T pFrom, T pTo, float pDuration, Func<T, T, float, T> pLerp, Action<T> pOnChange )
		{
			_from = pFrom;
			_to = pTo;
			_duration = pDuration;
			_lerp = pLerp;
			_onChange = pOnChange;
		}

		public bool Update()
		{
			if( !_started )
			{
				_started = true;
				_startTime = Time.realtimeSinceStartup;
			}

			float elapsed = Time.realtimeSinceStartup - _startTime;

			if( elapsed >= _duration )
			{
				_onChange( _to );
				return true;
			}

			_onChange( _lerp( _from, _to, elapsed / _duration ) );
			return false;
		}
	}
}
