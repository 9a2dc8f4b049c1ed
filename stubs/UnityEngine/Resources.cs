// Stand-in for the Unity engine (UnityEngine): assets by path: the host's registered objects, else the game's Resources folder (.asset JSON, .json/.txt text).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		private static Dictionary<string, Object> _cache = new Dictionary<string, Object>();
		private static Dictionary<string, Type> _types = new Dictionary<string, Type>();

		public static Object Load(string pPath)
		{
			return Load(pPath, typeof(Object));
		}

		public static T Load<T>(string pPath) where T : Object
		{
			return (T)Load(pPath, typeof(T));
		}

		public static Object Load(string pPath, Type pType)
		{
			Object loaded = LoadObject(pPath);
			// Load(path) asks for Object, so a prefab asset comes back as its component from the
			// cache, whereas Unity's Resources.Load returns the prefab's GameObject in that case.
			if (loaded == null || pType.IsInstanceOfType(loaded)) return loaded;
			Component component = loaded as Component;
			GameObject gameObject = component != null ? component.gameObject : loaded as GameObject;
			if (gameObject == null) return null;
			if (pType == typeof(GameObject)) return gameObject;
			return typeof(Component).IsAssignableFrom(pType) ? gameObject.GetComponent(pType) : null;
		}

		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return (T[])Host.Find(typeof(T), true);
		}

		internal static void Clear()
		{
			foreach (Object loaded in _cache.Values)
			{
				loaded._destroyed = true;
			}
			_cache.Clear();
		}

		private static Object LoadObject(string pPath)
		{
			Object loaded;
			if (Host._resources.TryGetValue(pPath, out loaded)) return loaded;
			if (_cache.TryGetValue(pPath, out loaded)) return loaded;
			string file = Path.Combine(Host.resourcesFolder, pPath);
			if (File.Exists(file + ".asset")) return LoadAsset(pPath, file + ".asset");
			foreach (string extension in new string[] { ".json", ".txt" })
			{
				if (!File.Exists(file + extension)) continue;
				TextAsset text = new TextAsset();
				text.name = Path.GetFileName(pPath);
				text.text = File.ReadAllText(file + extension);
				_cache[pPath] = text;
				return text;
			}
			return null;
		}

		private static Object LoadAsset(string pPath, string pFile)
		{
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(pFile)))
			{
				JsonElement root = document.RootElement;
				string typeName = root.GetProperty("type").GetString();
				Type type = FindType(typeName);
				if (type == null)
				{
					Debug.LogError("Resources.Load: unknown type '" + typeName + "' in " + pFile);
					return null;
				}
				string name = Path.GetFileName(pPath);
				JsonElement fields;
				bool hasFields = root.TryGetProperty("fields", out fields);
				if (typeof(ScriptableObject).IsAssignableFrom(type))
				{
					ScriptableObject asset = ScriptableObject.Create(type);
					asset.name = name;
					_cache[pPath] = asset;
					if (hasFields) Serialization.SetFields(asset, fields);
					Serialization.ApplyDefaults(asset);
					ScriptableObject.Wake(asset);
					return asset;
				}
				GameObject prefab = new GameObject(name);
				prefab._isPrefab = true;
				Component component = prefab.AddComponent(type);
				_cache[pPath] = component;
				if (hasFields) Serialization.SetFields(component, fields);
				Serialization.ApplyDefaults(component);
				return component;
			}
		}

		private static Type FindType(string pName)
		{
			Type found;
			if (_types.TryGetValue(pName, out found)) return found;
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly assembly in assemblies)
			{
				found = found ?? assembly.GetType(pName);
			}
			foreach (Assembly assembly in assemblies)
			{
				if (found != null) break;
				foreach (Type type in assembly.GetTypes())
				{
					if (type.Name == pName) found = type;
				}
			}
			if (found != null) _types[pName] = found;
			return found;
		}
	}
}
