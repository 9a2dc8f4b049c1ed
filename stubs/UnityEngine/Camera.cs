// Stand-in for the Unity engine (UnityEngine): an orthographic camera that converts screen and viewport points to the world.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Camera()
		{
			orthographicSize = 5f;
		}

		public static Camera main
		{
			get
			{
				GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
				return tagged != null ? tagged.GetComponent<Camera>() : null;
			}
		}

		public float orthographicSize { get; set; }

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Always uses the orthographic mapping, where Unity uses a perspective projection for a
		/// camera that is not orthographic.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 pPosition)
		{
			Vector3 local = new Vector3((pPosition.x - 0.5f) * 2f * orthographicSize * aspect, (pPosition.y - 0.5f) * 2f * orthographicSize, pPosition.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToWorldPoint(Vector3 pPosition)
		{
			return ViewportToWorldPoint(new Vector3(pPosition.x / Screen.width, pPosition.y / Screen.height, pPosition.z));
		}
	}
}
