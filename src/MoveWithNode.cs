using UnityEngine;

/// <summary>
/// Copies the node's world pose every frame and does nothing while node is unset.
/// </summary>
public class MoveWithNode : MonoBehaviour {

	public Transform node;
	
	// Update is called once per frame
	void Update () 
    {		
        if (node != null)
        {
            transform.position = node.position;
            transform.rotation = node.rotation;
        }
	}
}
