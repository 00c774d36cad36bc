using UnityEngine;

public class LHD2ScopeOverlay : MonoBehaviour
{
	private Transform transform;

	void Start()
	{
		transform = GetComponent<Transform>();

		Screen.showCursor = false;
	}

	void Update()
	{
		// Example: on a 1920x1080 screen, a mouse at (1920, 540) gives (1, 0) before the aspect
		// step and (1.78, 0) after it.
		Vector3 position = Input.mousePosition;

		// Scale coordinate range to [0..1] on both dimensions
		position.x /= Screen.width;
		position.y /= Screen.height;

		// Shift coordinate range to [-0.5..0.5] on both dimensions
		position.x -= 0.5f;
		position.y -= 0.5f;

		// Scale coordinate range up to [-1..1] on both dimensions
		position *= 2.0f;

		// Aspect ratio is held by the camera
		float aspect = Camera.mainCamera.aspect;

		// de-Anamorphicate (?)
		position.x *= aspect;

		// Keeps the scope in frame when the mouse is outside the window.
		position.x = Mathf.Clamp(position.x, -aspect, aspect);
		position.y = Mathf.Clamp(position.y, -1.0f, 1.0f);

		transform.localPosition = position;
	}
}
