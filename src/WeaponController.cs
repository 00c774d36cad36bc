/*
 * Acts as a trigger pickup: a player who touches it receives its weapon type, and the item goes
 * back to the Items pool.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
	public GameLogic.WeaponType type;
	
	void OnTriggerEnter(Collider other)
	{
		PlayerController pc = other.gameObject.GetComponent<PlayerController>();
		if(pc)
		{
			pc.PickUpWeapon(type);
			PoolManager.Pools["Items"].Despawn(transform);
		}
	}
}
