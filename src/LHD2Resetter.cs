/*
 * Counts down only while no Hackable can be found, and reloads scene index 0 once the countdown
 * drops below zero.
 */
using UnityEngine;

public class LHD2Resetter : MonoBehaviour
{
	private Transform target;
	public float countdown = 2.5f;


	void Start()
	{
	}

	void Update()
	{
		if (target == null)
		{
			Hackable hackable = (Hackable)FindObjectOfType(typeof(Hackable));
			if (hackable != null)
				target = hackable.transform;
		}

		if (target == null)
			countdown -= Time.deltaTime;
		if (countdown < 0)
			Application.LoadLevel(0);
	}
}
