/*
 * A pooled coin in the "Items" pool. When spawned, it plays a drop clip, rises to y 1.5 and
 * bounces down to 0.5, and spins at 250 degrees per second. It returns to the pool when a
 * PlayerController enters its trigger, or after lifeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class CoinController : MonoBehaviour
{
	public AudioClip dropClip;
	Transform myT;
	public float lifeTime = 10f;
	
	void OnTriggerEnter(Collider other)
	{
		PlayerController pc = other.gameObject.GetComponent<PlayerController>();
		if(pc)
		{
			pc.PickUpCoin();
			// Stopping the timer keeps a pending despawn from firing on this instance after the
			// pool reuses it.
			StopCoroutine("TimedDespawn");
			PoolManager.Pools["Items"].Despawn(myT);
		}
	}
	
	void Awake()
	{
		myT = transform;
	}
	
	void Update()
	{
		myT.localEulerAngles += new Vector3(0f, 250f * Time.deltaTime, 0);
	}
	
	void OnSpawned()
	{
		StartCoroutine("TimedDespawn");
		AudioSource.PlayClipAtPoint(dropClip, myT.position);
		iTween.MoveTo(gameObject, iTween.Hash("y", 1.5f, "time", 0.3f, "oncomplete", "MoveDown", "easetype", iTween.EaseType.easeOutQuad));
	}
	
	void MoveDown()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", 0.5f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBounce));
	}
	
	void OnDespawned()
	{
		iTween.Stop(gameObject);
	}
	
	IEnumerator TimedDespawn()
	{
		yield return new WaitForSeconds(lifeTime);
		PoolManager.Pools["Items"].Despawn(myT);
	}
}
