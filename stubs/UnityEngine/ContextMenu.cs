// Stand-in for the Unity engine (UnityEngine): editor attribute, no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string pName)
		{
		}
	}
}
