// Stand-in for the Unity engine (UnityEngine): legacy animation that keeps which clip plays; an unknown clip name gets a blank clip.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

		public AnimationState this[string pName]
		{
			get
			{
				AnimationState state;
				if (!_states.TryGetValue(pName, out state))
				{
					state = new AnimationState(new AnimationClip { name = pName });
					_states[pName] = state;
				}
				return state;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in _states.Values)
				{
					if (state.enabled) return true;
				}
				return false;
			}
		}

		public bool Play()
		{
			foreach (string first in _states.Keys) return Play(first);
			return false;
		}

		/// <summary>
		/// Returns true even for a clip that was never added, where Unity returns false. Sample
		/// does nothing here, where Unity samples the animation state.
		/// </summary>
		public bool Play(string pAnimation)
		{
			Stop();
			AnimationState state = this[pAnimation];
			state.normalizedTime = 0f;
			state.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in _states.Values) state.enabled = false;
		}

		public void Stop(string pName)
		{
			this[pName].enabled = false;
		}

		public void Sample() { }
	}
}
