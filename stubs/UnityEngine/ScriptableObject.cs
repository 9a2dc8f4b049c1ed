// Stand-in for the Unity engine (UnityEngine): the base of data assets.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type pType)
		{
			ScriptableObject asset = Create(pType);
			Serialization.ApplyDefaults(asset);
			Wake(asset);
			return asset;
		}

		internal static ScriptableObject Create(Type pType)
		{
			ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(pType, true);
			Host._assets.Add(asset);
			return asset;
		}

		internal static void Wake(ScriptableObject pAsset)
		{
			Host.Send(pAsset, "Awake");
			Host.Send(pAsset, "OnEnable");
		}
	}
}
