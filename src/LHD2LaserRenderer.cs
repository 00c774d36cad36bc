/*
 * Shows a line from the weapon to a hit point for duration seconds after each Strike.
 */
using UnityEngine;

public class LHD2LaserRenderer : MonoBehaviour
{
	public float duration = 0.1f;
	private LineRenderer line;
	private LHD2LaserController controller;

	void Awake()
	{
		line = GetComponent<LineRenderer>();
		controller = GetComponent<LHD2LaserController>();
		line.enabled = false;
	}

	public void Strike(Vector3 point)
	{
		line.SetPosition(0, controller.associatedWeapon.transform.position);
		line.SetPosition(1, point);
		line.enabled = true;
		// Cancelling first restarts the timer, so a quick second strike stays visible for a full
		// duration.
		CancelInvoke("Hide");
		Invoke("Hide", duration);
	}

	void Hide()
	{
		line.enabled = false;
	}
}
