using UnityEngine;

/// <summary>
/// Orbits the camera around target by dragging; rotation is stored as euler angles so the pitch can
/// be clamped.
/// </summary>
public class LHD1CameraLook : MonoBehaviour
{
	public Transform target;

	private Vector3? rotationAtTouchStart = null;
	private Vector3? positionAtTouchStart = null;

	public bool clampXAxis = true;
	public float xAxisConversion = 90f;
	public float yAxisConversion = 180f;
	public float distance = 10f;
	private Vector3 storedEulers = Vector3.zero;

	void Start()
	{
		if (camera == null)
		{
			Debug.Log("LHD1CameraLook needs to be on an object with a camera!");
			enabled = false;
		}
		else if (target == null)
		{ 
			Debug.Log("LHD1CameraLook needs a target!");
			enabled = false;
		}
		else
		{
			// Seed from the current rotation so the first frame does not snap the camera; pitch is
			// kept in -180..180 so an upward pitch is not read as near 360 by the clamp.
			storedEulers = transform.localRotation.eulerAngles;
			if (storedEulers.x > 180f)
				storedEulers.x -= 360f;
		}
	}

	void Update()
	{
		// Input checking: if the player touched down where the camera was, that's when we want to start rotating...
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 eventPosition = camera.ScreenToViewportPoint(Input.mousePosition);
			bool insideScreen = true;
			
			// Viewport space runs 0 to 1 across the camera rect, so presses outside this camera's
			// rect never start a drag.
			insideScreen &= eventPosition.x > 0f;
			insideScreen &= eventPosition.x < 1f;
			insideScreen &= eventPosition.y > 0f;
			insideScreen &= eventPosition.y < 1f;
			
			if (insideScreen)
			{
				// Cache the position of the touch, but in viewport space so it's between (0f, 0f) and (1f, 1f).
				positionAtTouchStart = eventPosition;
				// Rotation is computed from the drag start, not accumulated per frame, so dragging
				// back returns to the starting angle.
				rotationAtTouchStart = storedEulers;
			}
		}
		// ...stop the rotation when the player has ended the touch...
		else if (rotationAtTouchStart.HasValue && !Input.GetMouseButton(0))
		{
			positionAtTouchStart = null;
			rotationAtTouchStart = null;
		}
		// ...and if we've cached a starting position we are allowed to rotate!
		else if (rotationAtTouchStart.HasValue)
		{
			Vector3 currentTouch = camera.ScreenToViewportPoint(Input.mousePosition);
			Vector3 touchDelta = positionAtTouchStart.Value - currentTouch;
			
			Vector3 eulerDelta = Vector3.zero;
			eulerDelta.x = touchDelta.y * xAxisConversion;
			// A full-width drag gives 180 degrees of yaw with the default conversion; vertical
			// drag maps a full height to 90 degrees of pitch.
			eulerDelta.y = touchDelta.x * -yAxisConversion;
			
			storedEulers = rotationAtTouchStart.Value + eulerDelta;

			if (clampXAxis)
			{
				// Keeping pitch within 80 degrees stops the camera flipping over the poles.
				storedEulers.x = Mathf.Clamp(storedEulers.x, -80f, 80f);
			}
		}

		transform.localRotation = Quaternion.Euler(storedEulers);
		// Position is set after rotation so the camera sits distance units behind target along its
		// new forward.
		transform.position = target.position - transform.forward * distance;
	}
}
