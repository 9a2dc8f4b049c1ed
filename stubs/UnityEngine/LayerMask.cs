// Stand-in for the Unity engine (UnityEngine): a layer mask; only Unity's built-in layers have names.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] _builtInLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		int _mask;

		public int value { get { return _mask; } set { _mask = value; } }

		public static int NameToLayer(string pLayerName)
		{
			return Array.IndexOf(_builtInLayers, pLayerName);
		}
	}
}
