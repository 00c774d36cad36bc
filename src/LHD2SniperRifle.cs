/*
 * Fires on a left mouse press or release, depending on mode, by casting a ray from the camera
 * through the cursor. It then announces a gunshot to every listener with the hit point and the
 * collider.
 */
using UnityEngine;

public class LHD2SniperRifle : MonoBehaviour
{
	private const string messageName = "Gunshot";


	public enum ActionType
	{
		Press,
		Release
	};

	public ActionType mode;
	public Camera camera;
	public float voidDistance = 1e2f;


	private bool mayFire
	{
		get
		{
			return true;
		}
	}


	void Start()
	{
		if (camera == null)
			camera = GetComponent<Camera>();
		if (camera == null)
			camera = Camera.mainCamera;
	}

	void Update()
	{
		var whenFire = (mode == ActionType.Press)? Input.GetMouseButtonDown(0):
												   Input.GetMouseButtonUp(0);

		if (whenFire && mayFire)
		{
			Ray viewRay = camera.ScreenPointToRay(Input.mousePosition);

			Vector3 position = Vector3.zero;
			RaycastHit collision;
			if (Physics.Raycast(viewRay, out collision))
			{
				position = collision.point;
			}
			else
			{
				// On a miss the collider stays null; with the default 1e2f the shot lands 100
				// units along the ray.
				position = viewRay.GetPoint(voidDistance);
			}

			LHD2GunshotListener.announceGunshot(position, gameObject,
												collision.collider);
		}
	}
}
