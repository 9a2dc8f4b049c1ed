// Stand-in for the Unity engine (UnityEngine): a texture asset (nothing is drawn).
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
