// Stand-in for the Unity engine (UnityEngine): what OnCollisionEnter receives; made by the host or a test, since physics is not simulated.
namespace UnityEngine
{
	public class Collision
	{
		public Collision(GameObject pGameObject, Vector3 pRelativeVelocity, params ContactPoint[] pContacts)
		{
			gameObject = pGameObject;
			relativeVelocity = pRelativeVelocity;
			contacts = pContacts;
		}

		public GameObject gameObject { get; private set; }
		public Vector3 relativeVelocity { get; private set; }
		public ContactPoint[] contacts { get; private set; }
	}
}
