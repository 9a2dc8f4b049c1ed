using System;
using System.Collections.Generic;

namespace EasyAnimate
{
	/// <summary>
	/// Keyed timed states on an injected clock.
	/// </summary>
	public class EasyAnimate
	{
		class Timer
		{
			public float endTime;
			public Action onCompleted;
		}

		Func<float> _now;
		Dictionary<string, Timer> _timers = new Dictionary<string, Timer>();

		public EasyAnimate( Func<float> pTimeSource )
		{
			_now = pTimeSource;
		}

		public float Now()
		{
			return _now();
		}

		/// <summary>
		/// Replaces the state under the key.
		/// </summary>
		public void Set<T>( string pKey, State<T> pState )
		{
			_timers[pKey] = new Timer { endTime = pState.StartTime + pState.duration, onCompleted = pState.onCompleted };
		}

		/// <summary>
		/// Fires and drops the states whose time is up.
		/// </summary>
		public void Update()
		{
			float now = Now();
			var done = new List<string>();

			foreach( var pair in _timers )
			{
				if( now >= pair.Value.endTime )
				{
					done.Add( pair.Key );
				}
			}

			foreach( string key in done )
			{
				Timer timer = _timers[key];
				_timers.Remove( key );

				if( timer.onCompleted != null )
				{
					timer.onCompleted();
				}
			}
		}
	}
}
