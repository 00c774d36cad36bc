/*
 * Spins its object about y at 500 degrees per second; after 1.1 s it stops the star particles and
 * hides the coin, then destroys itself 0.5 s later.
 */
using UnityEngine;
using System.Collections;

public class CoinAdd : MonoBehaviour
{
	Transform myT;
	public GameObject coin;
	public ParticleSystem light;
	public ParticleSystem star;
	
	void Awake()
	{
		myT = transform;
	}
	
	void Start()
	{
		StartCoroutine("CoinRoutine");
	}
	
	IEnumerator CoinRoutine()
	{
		yield return new WaitForSeconds(1.1f);
		star.Stop();
		coin.active = false;
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
	
	void Update()
	{
		myT.localEulerAngles += new Vector3(0f, 500f * Time.deltaTime, 0);
	}
}
