using UnityEngine;

/// <summary>
/// Trigger on the hand: grabbing is allowed while any collider is inside it. Other colliders are
/// not filtered.
/// </summary>
public class ZombieHand : MonoBehaviour
{
	public ZombieController zombie;
	
	void OnTriggerEnter(Collider other)
	{
		zombie.EnableGrab();
	}
	
	void OnTriggerExit(Collider other)
	{
		zombie.DisableGrab();
	}
}
