/*
 * On start, pushes the spine along local (-0.5, -1, ±0.5) scaled by 250 to 500, then after 4 s
 * freezes every child rigidbody and destroys the object 4 s later.
 */
using UnityEngine;
using System.Collections;

public class ZombieRigidbody : MonoBehaviour
{
	public Rigidbody spine;
	
	void Start()
	{
		spine.AddRelativeForce(new Vector3(-0.5f, -1, Random.Range(-0.5f, 0.5f)) * Random.Range(250, 500));
		StartCoroutine("BecomeIdle");
	}
	
	IEnumerator BecomeIdle()
	{
		yield return new WaitForSeconds(4.0f);
		Rigidbody[] bodies = transform.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody b in bodies)
		{
			b.isKinematic = true;
			b.useGravity = false;
		}
		yield return new WaitForSeconds(4.0f);
		Destroy(gameObject);
	}
}
