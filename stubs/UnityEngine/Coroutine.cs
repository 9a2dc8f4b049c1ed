// Stand-in for the Unity engine (UnityEngine): a running coroutine; yield it to wait until it ends.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal string _methodName;
		internal object _current;
		internal int _frame;
		internal double _resumeTime;
		internal bool _done;
		private List<Coroutine> _waiters = new List<Coroutine>();

		internal Coroutine(MonoBehaviour pOwner, IEnumerator pRoutine, string pMethodName)
		{
			_owner = pOwner;
			_routine = pRoutine;
			_methodName = pMethodName;
		}

		internal bool ready
		{
			get
			{
				Coroutine inner = _current as Coroutine;
				if (inner != null) return inner._done;
				if (_current is WaitForEndOfFrame) return false;
				if (_frame >= Time.frameCount) return false;
				return !(_current is WaitForSeconds) || Time._time >= _resumeTime - 1e-6;
			}
		}

		internal void Step()
		{
			while (!_done)
			{
				bool more;
				try
				{
					more = _routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					more = false;
				}
				if (!more)
				{
					Finish();
					return;
				}
				object current = _routine.Current;
				IEnumerator nested = current as IEnumerator;
				if (nested != null) current = _owner.StartRoutine(nested, null);
				_current = current;
				_frame = Time.frameCount;
				Coroutine inner = current as Coroutine;
				if (inner != null)
				{
					if (inner._done) continue;
					inner._waiters.Add(this);
				}
				WaitForSeconds wait = current as WaitForSeconds;
				if (wait != null) _resumeTime = Time._time + wait._seconds;
				return;
			}
		}

		internal void Stop()
		{
			_done = true;
			_owner._coroutines.Remove(this);
		}

		private void Finish()
		{
			Stop();
			foreach (Coroutine waiter in _waiters.ToArray())
			{
				if (!waiter._done && waiter._current == this) waiter.Step();
			}
			_waiters.Clear();
		}
	}
}
