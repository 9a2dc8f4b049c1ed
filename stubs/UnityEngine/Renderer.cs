// Stand-in for the Unity engine (UnityEngine): a renderer that keeps its switch and materials (material and sharedMaterial are the same objects here).
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] _materials = new Material[0];

		public Renderer()
		{
			enabled = true;
		}

		public bool enabled { get; set; }

		public Material[] sharedMaterials
		{
			get { return _materials; }
			set { _materials = value; }
		}

		public Material[] materials
		{
			get { return _materials; }
			set { _materials = value; }
		}

		public Material sharedMaterial
		{
			get { return _materials.Length > 0 ? _materials[0] : null; }
			set { _materials = new Material[] { value }; }
		}

		public Material material
		{
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}
}
