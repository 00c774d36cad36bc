using UnityEngine;
using System.Collections.Generic;


// Because dictionaries are a pain.
public class LHD2GunshotMetadata
{
	public Vector3 position;
	public GameObject shooter;
	public Collider target;

	public LHD2GunshotMetadata(Vector3 _position, GameObject _shooter,
							   Collider _target)
	{
		position = _position;
		shooter = _shooter;
		target = _target;
	}
}


public class LHD2GunshotListener : MonoBehaviour
{
	// Static members
	public static readonly List<GameObject> allListeners =
										new List<GameObject>();
	public static void announceGunshot(Vector3 position, GameObject shooter,
									   Collider target)
	{
		// We want a temporary copy of the array so that we can modify the
		// original array while iterating over it.
		GameObject[] holdAllListeners = allListeners.ToArray();

		foreach (GameObject listenerObject in holdAllListeners)
		{
			// Destroyed objects compare equal to null under Unity's overloaded equality.
			if (listenerObject != null)
			{
				// Each listener gets its own metadata, so changes made by one receiver never reach
				// the next.
				LHD2GunshotMetadata gunshot =
						new LHD2GunshotMetadata(position, shooter, target);
				// Reaches the listener object and all its children.
				listenerObject.BroadcastMessage("Gunshot", gunshot,
												SendMessageOptions.DontRequireReceiver);
			}
		}
	}


	void OnEnable()
	{
		allListeners.Add(gameObject);
	}

	void OnDisable()
	{
		allListeners.Remove(gameObject);
	}
}
