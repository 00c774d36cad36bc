/*
 * A pooled arrow that moves at the fixed velocity SetMove gives it, damages the first
 * PlayerController whose collider it enters, and returns itself to the Effects pool on a hit or
 * after lifeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyArrow : MonoBehaviour
{
	public int damage = 3;
	public float lifeTime = 4f;
	Transform myT;
	Vector3 velocity;
	
	void Awake()
	{
		myT = transform;
	}
	
	void OnSpawned()
	{
		StartCoroutine("TimedDespawn");
	}
	
	public void SetMove(Vector3 direction, float speed)
	{
		velocity = direction * speed;
		myT.rotation = Quaternion.LookRotation(direction);
	}
	
	void Update()
	{
		myT.position += velocity * Time.deltaTime;
	}
	
	void OnTriggerEnter(Collider other)
	{
		PlayerController pc = other.gameObject.GetComponent<PlayerController>();
		if(pc)
		{
			pc.ApplyDamage(damage, 0, 1, myT.position, null, false, null);
			// Stopping the timer keeps it from despawning this arrow a second time after the pool
			// has reused it.
			StopCoroutine("TimedDespawn");
			PoolManager.Pools["Effects"].Despawn(myT);
		}
	}
	
	IEnumerator TimedDespawn()
	{
		yield return new WaitForSeconds(lifeTime);
		PoolManager.Pools["Effects"].Despawn(myT);
	}
}
