using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trigger on the hand: grabbing is allowed while any collider is inside it. Other colliders are
/// not filtered.
/// </summary>
public class ZombieHand : MonoBehaviour
{
	public ZombieController zombie;
	private List<Collider> inside = new List<Collider>();
	
	void OnTriggerEnter(Collider other)
	{
		inside.Add(other);
		zombie.EnableGrab();
	}
	
	void OnTriggerExit(Collider other)
	{
		// Colliders destroyed while inside never send an exit, so they are dropped here too.
		inside.RemoveAll(c => c == other || !c);
		if(inside.Count == 0)
			zombie.DisableGrab();
	}
}
