/*
 * Destroys its own object once its position is inside the destructor collider's bounding box;
 * disabled without a destructor.
 */
using UnityEngine;

public class LHD2DieOnEncounter : MonoBehaviour
{
	private Transform transform;
	public Collider destructor;

	void Start()
	{
		transform = GetComponent<Transform>();
		enabled = destructor != null;
	}

	void Update()
	{
		if (destructor.bounds.Contains(transform.position))
		{
			Destroy(gameObject);
		}
	}
}
