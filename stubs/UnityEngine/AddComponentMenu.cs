// Stand-in for the Unity engine (UnityEngine): editor attribute, no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string pMenuName)
		{
		}
	}
}
