/*
 * A pickup that gives the entering hero 20 life through PickUpLife, then returns itself to the
 * Items pool.
 */
using UnityEngine;

public class LifeController : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		PlayerController pc = other.gameObject.GetComponent<PlayerController>();
		if(pc)
		{
			pc.PickUpLife();
			PoolManager.Pools["Items"].Despawn(transform);
		}
	}
}
