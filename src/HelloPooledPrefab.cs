using UnityEngine;

/// <summary>
/// Marks an instance taken from HelloPool.
/// </summary>
public class HelloPooledPrefab : MonoBehaviour
{
	internal string key;

	/// <summary>
	/// Deactivates the instance and makes it free for reuse.
	/// </summary>
	public void ReturnToPool()
	{
		HelloPool.Return( this );
	}
}
