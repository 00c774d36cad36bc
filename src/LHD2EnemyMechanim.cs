/*
 * Moves an animated enemy forward along its local z axis at walk speed and switches to run speed
 * once any gunshot message arrives. A shot whose collider belongs to this object or its children
 * severs the joint nearest the hit point.
 */
using UnityEngine;


public class LHD2EnemyMechanim : MonoBehaviour
{
	private Collider[] ourColliders;
	private Transform transform;
	private bool isRunning;
	private Animator animator;


	public float walkSpeed = 1.0f;
	public float runSpeed = 2.0f;

	void Start()
	{
		transform = GetComponent<Transform>();
		animator = GetComponent<Animator>();
		ourColliders = GetComponentsInChildren<Collider>();
	}

	void Update()
	{
		// With the defaults 1 and 2, walking sends 0.5 to the animator and running sends 1.
		float best_movement = (isRunning)? runSpeed: walkSpeed;

		// Mecanim cycles value is between 0 and 1
		animator.SetFloat("speed", best_movement / runSpeed);

		// Only move in z dim
		if (best_movement > 0.0f)
		{
			transform.Translate(
				Vector3.forward * best_movement * Time.deltaTime);
		}
	}

	void Gunshot(LHD2GunshotMetadata gunshot)
	{
		bool we_got_shot = (System.Array.IndexOf(ourColliders,
												 gunshot.target) >= 0);
		isRunning = true;

		if (we_got_shot)
		{
			LimbHacker.instance.severByPoint(gameObject, gunshot.position);
		}
	}
}
