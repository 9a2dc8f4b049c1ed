// Stand-in for the Unity engine (UnityEngine): marks a private field as serialized.
using System;

namespace UnityEngine
{
	public sealed class SerializeField : Attribute
	{
	}
}
