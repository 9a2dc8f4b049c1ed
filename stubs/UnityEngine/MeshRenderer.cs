// Stand-in for the Unity engine (UnityEngine): a mesh renderer (nothing is drawn).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
