/*
 * Moves an enemy forward at run or walk speed, chosen by which clip its Animation is playing, and
 * reacts to Gunshot calls. A hit on one of its own colliders plays hurt then run, drops held items
 * and severs it at the shot point; any other shot makes a walking enemy run.
 */
using UnityEngine;
using System;

public class LHD2Enemy : MonoBehaviour
{
	private Collider[] ourColliders;
	private Transform transform;
	public AnimationClip walkClip;
	public AnimationClip runClip;
	public AnimationClip hurtClip;
	public float walkSpeed = 1f;
	public float runSpeed = 2f;

	void Start()
	{
		transform = GetComponent<Transform>();

		animation.PlayQueued(walkClip.name, QueueMode.PlayNow);
		// Cached once, so colliders added to children later never count as hits.
		ourColliders = GetComponentsInChildren<Collider>();
	}
	
	void Update()
	{
		float moveSpeed = 0f;
		if (isRunning)
		{
			moveSpeed = runSpeed;
		}
		else if (isWalking)
		{
			moveSpeed = walkSpeed;
		}

		if (moveSpeed > 0f)
		{
			transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
		}
	}
	
	private void Gunshot(LHD2GunshotMetadata gunshot)
	{
		bool targeted = Array.IndexOf(ourColliders, gunshot.target) >= 0;
		if (targeted)
		{
			animation.CrossFadeQueued(hurtClip.name, 0.33f, QueueMode.PlayNow);
			animation.CrossFadeQueued(runClip.name, 0.33f);

			// Runs Drop on children before severing, so any LHD2Droppable unparents first.
			BroadcastMessage("Drop", SendMessageOptions.DontRequireReceiver);
			LimbHacker.instance.severByPoint(gameObject, gunshot.position);
		}
		else if (isWalking && !isRunning)
		{
			// Panic!
			animation.CrossFadeQueued(runClip.name, 0.33f, QueueMode.PlayNow);
		}
	}
	
	private bool isRunning
	{
		get { return animation.IsPlaying(runClip.name); }
	}
	
	private bool isWalking
	{
		get { return animation.IsPlaying(walkClip.name); }
	}
}
