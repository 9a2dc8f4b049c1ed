// Stand-in for the Unity engine (UnityEngine): key and mouse state, set by the host before a frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static HashSet<KeyCode> _keys = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _keysBefore = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
		private static HashSet<int> _buttons = new HashSet<int>();
		private static HashSet<int> _buttonsBefore = new HashSet<int>();
		private static HashSet<int> _buttonsDown = new HashSet<int>();

		/// <summary>
		/// Always empty, since the host has no way to feed touches in, whereas Unity reports active
		/// touches on touch screens.
		/// </summary>
		public static Touch[] touches
		{
			get { return new Touch[0]; }
		}

		public static bool GetKey(KeyCode pKey)
		{
			return _keys.Contains(pKey);
		}

		public static bool GetKeyDown(KeyCode pKey)
		{
			return _keysDown.Contains(pKey);
		}

		public static bool GetMouseButtonDown(int pButton)
		{
			return _buttonsDown.Contains(pButton);
		}

		#region Host
		public static void SetKey(KeyCode pKey, bool pDown)
		{
			if (pDown) _keys.Add(pKey);
			else _keys.Remove(pKey);
		}

		public static void SetMouseButton(int pButton, bool pDown)
		{
			if (pDown) _buttons.Add(pButton);
			else _buttons.Remove(pButton);
		}

		internal static void BeginFrame()
		{
			_keysDown = new HashSet<KeyCode>(_keys);
			_keysDown.ExceptWith(_keysBefore);
			_keysBefore = new HashSet<KeyCode>(_keys);
			_buttonsDown = new HashSet<int>(_buttons);
			_buttonsDown.ExceptWith(_buttonsBefore);
			_buttonsBefore = new HashSet<int>(_buttons);
		}

		internal static void Reset()
		{
			_keys.Clear();
			_keysBefore.Clear();
			_keysDown.Clear();
			_buttons.Clear();
			_buttonsBefore.Clear();
			_buttonsDown.Clear();
		}
		#endregion
	}
}
