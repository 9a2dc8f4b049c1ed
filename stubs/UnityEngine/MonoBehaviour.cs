// Stand-in for the Unity engine (UnityEngine): the base of the game's scripts, with coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> _coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator pRoutine)
		{
			return StartRoutine(pRoutine, null);
		}

		public Coroutine StartCoroutine(string pMethodName)
		{
			// With no such method, method stays null and Invoke throws, where Unity only logs that
			// the coroutine couldn't be started.
			MethodInfo method = Host.FindMethod(GetType(), pMethodName, 0);
			return StartRoutine((IEnumerator)method.Invoke(this, null), pMethodName);
		}

		public void StopCoroutine(string pMethodName)
		{
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				if (coroutine._methodName == pMethodName) coroutine.Stop();
			}
		}

		internal Coroutine StartRoutine(IEnumerator pRoutine, string pMethodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, pRoutine, pMethodName);
			_coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		internal void StopAllRoutines()
		{
			foreach (Coroutine coroutine in _coroutines.ToArray())
			{
				coroutine.Stop();
			}
		}
	}
}
