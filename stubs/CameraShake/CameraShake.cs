// Stand-in for the camera shake utility: a short iTween shake of the main camera.
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
	public class CameraShake
	{
		public static void Shake ()
		{
			if (Camera.main != null)
				iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
		}
	}
}
