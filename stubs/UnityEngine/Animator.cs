// Stand-in for the Unity engine (UnityEngine): an animator that only keeps its parameters and triggers.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
		readonly HashSet<string> _triggers = new HashSet<string>();

		public void SetBool(string pName, bool pValue) { _bools[pName] = pValue; }

		public bool GetBool(string pName)
		{
			bool value;
			return _bools.TryGetValue(pName, out value) ? value : _triggers.Contains(pName);
		}

		public void SetTrigger(string pName) { _triggers.Add(pName); }

		public void Rebind()
		{
			_bools.Clear();
			_triggers.Clear();
		}
	}
}
