/*
 * Handles only gunshots fired by the associated weapon. It draws the laser strike at the hit point
 * through the sibling LHD2LaserRenderer, and when a collider was hit it spawns a particle burst
 * that is removed after its duration.
 */
using UnityEngine;

public class LHD2LaserController : MonoBehaviour
{
	private LHD2LaserRenderer laserRenderer;

	public GameObject associatedWeapon;


	public ParticleSystem burstPrefab;


	void Start()
	{
		laserRenderer = GetComponent<LHD2LaserRenderer>();
	}

	void Gunshot(LHD2GunshotMetadata gunshot)
	{
		if (gunshot.shooter == associatedWeapon)
		{
			laserRenderer.Strike(gunshot.position);

			if (gunshot.target != null)
			{
				ParticleSystem burst = (ParticleSystem)Instantiate(burstPrefab,
									gunshot.position, Quaternion.identity);
				Destroy(burst.gameObject, burst.duration);
			}
		}
	}
};
