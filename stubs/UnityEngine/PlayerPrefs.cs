// Stand-in for the Unity engine (UnityEngine): saved preferences, kept in a JSON file (PLAYERPREFS_PATH, else playerprefs.json beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store _store;

		private static Store store
		{
			get
			{
				if (_store == null)
				{
					_store = File.Exists(FilePath()) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath())) : new Store();
				}
				return _store;
			}
		}

		#region Get
		public static int GetInt(string pKey)
		{
			return GetInt(pKey, 0);
		}

		public static int GetInt(string pKey, int pDefault)
		{
			int value;
			return store.ints.TryGetValue(pKey, out value) ? value : pDefault;
		}

		public static string GetString(string pKey)
		{
			return GetString(pKey, "");
		}

		public static string GetString(string pKey, string pDefault)
		{
			string value;
			return store.strings.TryGetValue(pKey, out value) ? value : pDefault;
		}
		#endregion

		#region Set
		public static void SetInt(string pKey, int pValue)
		{
			store.strings.Remove(pKey);
			store.ints[pKey] = pValue;
			// Every set rewrites the file at once; Unity holds changes in memory until Save is
			// called or the application quits normally.
			Save();
		}

		public static void SetString(string pKey, string pValue)
		{
			store.ints.Remove(pKey);
			store.strings[pKey] = pValue;
			Save();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath(), JsonSerializer.Serialize(store));
		}
		#endregion

		internal static void Unload()
		{
			_store = null;
		}

		private static string FilePath()
		{
			string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
			return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "playerprefs.json") : path;
		}
	}
}
