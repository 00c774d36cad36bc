using UnityEngine;

public class LHD2CameraLook : MonoBehaviour 
{
	private const float smoothTime = 0.3f;

	private Transform transform;
	private Transform target;
	private Vector3 position;
	private Vector3 delta = Vector3.zero;
	
	public float scopeTilt = 3f;
	public Vector3 targetHeight = new Vector3(0f,5f,0f);

	void Start()
	{
		transform = GetComponent<Transform>();
	}

	void Update()
	{
		// Find a target to lock on to
		if (target == null)
		{
			Hackable host = FindObjectOfType(typeof(Hackable)) as Hackable;
			if (host != null)
			{
				target = host.transform;
				// Jump straight to the new target so the first lock does not sweep across the
				// scene.
				position = target.position;
			}
		}
		// smooth damp our current position
		else if (target != null)
		{
			position.x = Mathf.SmoothDamp(position.x, target.position.x, ref delta.x, smoothTime);
			position.y = Mathf.SmoothDamp(position.y, target.position.y, ref delta.y, smoothTime);
			position.z = Mathf.SmoothDamp(position.z, target.position.z, ref delta.z, smoothTime);
		}
		// Aims above the smoothed point; with the default height that is 5 units up.
		transform.LookAt(position+targetHeight);

		// With a little bit of movement on the mouse, we can roll this thing like a scope!
		if (scopeTilt > 0f)
		{
			Vector3 offset = Input.mousePosition;
			
			offset.x /= Screen.width;
			offset.y /= Screen.height;
			
			offset.x -= 0.5f;
			offset.y -= 0.5f;
			
			// Maps the mouse to -1..1 per axis, then scales x by aspect so tilt is equal per pixel
			// both ways.
			offset *= 2f;
			float aspectHorizontal = Camera.mainCamera.aspect;
			
			offset.x *= aspectHorizontal;
			offset.x = Mathf.Clamp(offset.x, -aspectHorizontal, aspectHorizontal);
			offset.y = Mathf.Clamp(offset.y, -1f, 1f);
				
			// Applied after LookAt each frame, so the tilt never accumulates.
			transform.Rotate(offset.y * -scopeTilt, offset.x * scopeTilt, 0f);

		}
	}
}
