using UnityEngine;

public class LHD2Droppable : MonoBehaviour
{
	public void Drop()
	{
		Transform transform = GetComponent<Transform>();
		
		// We can drop twice (the first from the animation mask hitting the arm, the second
		// when the arm hits the ground), so only drop while we still have a parent.
		if (transform.parent != null)
		{
			transform.parent = null;
			
			// Add Rigidbody to gun object
			Rigidbody rigidBody = gameObject.AddComponent<Rigidbody>();
			rigidBody.useGravity = true;
			
			// Add BoxCollider to the gun object
			if (collider == null)
			{
				gameObject.AddComponent<BoxCollider>();
			}
		}
	}
}
