// Stand-in for the Unity engine (UnityEngine): scene loading through the host's builders, URLs and quitting.
using System;

namespace UnityEngine
{
	public static class Application
	{
		internal static string _loadedLevelName = "";

		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static string loadedLevelName
		{
			get { return _loadedLevelName; }
		}

		public static void LoadLevel(string pName)
		{
			Host.QueueSceneLoad(pName, false, null);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string pName)
		{
			AsyncOperation operation = new AsyncOperation();
			Host.QueueSceneLoad(pName, true, operation);
			return operation;
		}

		/// <summary>
		/// Only prints the address to the console, where Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string pUrl)
		{
			Console.WriteLine("OpenURL: " + pUrl);
		}

		public static void Quit()
		{
			Host.quitRequested = true;
		}
	}
}
