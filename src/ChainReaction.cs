using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hello.ChainReaction
{
	/// <summary>
	/// A queue of steps run one after another, advanced by Update() on unscaled time.
	/// </summary>
	public class ChainReaction
	{
		class FuncEvent : IChainReactionEvent
		{
			Func<bool> _update;

			public FuncEvent( Func<bool> pUpdate )
			{
				_update = pUpdate;
			}

			public bool Update()
			{
				return _update();
			}
		}

		List<IChainReactionEvent> _events = new List<IChainReactionEvent>();

		public bool isEmpty { get { return _events.Count == 0; } }

		#region Steps

		public void Add( IChainReactionEvent pEvent )
		{
			_events.Add( pEvent );
		}

		public void AddAction( Action pAction )
		{
			Add( new FuncEvent( () => { pAction(); return true; } ) );
		}

		/// <summary>
		/// Waits the given real seconds, and at least until the next update.
		/// </summary>
		public void AddDelay( float pSeconds )
		{
			bool started = false;
			float startTime = 0f;

			Add( new FuncEvent( () =>
			{
				if( !started )
				{
					started = true;
					startTime = Time.realtimeSinceStartup;
					return false;
				}

				return Time.realtimeSinceStartup - startTime >= pSeconds;
			} ) );
		}

		public void WaitUntil( Func<bool> pCondition )
		{
			Add( new FuncEvent( pCondition ) );
		}

		/// <summary>
		/// Holds the chain until the returned action is invoked (before or after the step is reached).
		/// </summary>
		public Action WaitUntilActionIsInvoked()
		{
			bool invoked = false;
			WaitUntil( () => invoked );

			return () => { invoked = true; };
		}

		public void Clear()
		{
			_events.Clear();
		}

		#endregion

		/// <summary>
		/// Runs the steps in order until one has to wait.
		/// </summary>
		public void Update()
		{
			while( _events.Count > 0 )
			{
				IChainReactionEvent current = _events[0];

				if( !current.Update() )
				{
					return;
				}

				_events.Remove( current );
			}
		}
	}
}
