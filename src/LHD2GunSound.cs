/*
 * Plays one-shot sounds for each gunshot message. An impact clip plays at the hit point when a
 * collider was hit, and an emission clip plays at the shooter's position.
 */
using UnityEngine;


public class LHD2GunSound : MonoBehaviour
{
	public AudioClip impactClip = null,
					 emissionClip = null;

	void Start()
	{

	}

	void Gunshot(LHD2GunshotMetadata gunshot)
	{
		if (gunshot.target != null && impactClip != null)
		{
			// impact noise source
			GameObject source_1 = new GameObject();
			AudioSource player_1 = source_1.AddComponent<AudioSource>();
			player_1.clip = impactClip;

			source_1.transform.position = gunshot.position;
			player_1.Play();

			// Each temporary audio object is destroyed after its clip's length, so it lives just
			// long enough to finish playing.
			Destroy(source_1, impactClip.length);
		}

        // emission noise source
		if (emissionClip != null)
		{
			GameObject source_2 = new GameObject();
			AudioSource player_2 = source_2.AddComponent<AudioSource>();
			player_2.clip = emissionClip;

			source_2.transform.position = gunshot.shooter.transform.position;
			player_2.Play();

			Destroy(source_2, emissionClip.length);
		}
	}
}
