using UnityEngine;

public class LHD2AnimationImportHack : MonoBehaviour
{
	void Awake()
	{
		// Turn off any animation components
		Animation animation = gameObject.GetComponent<Animation>();
		if (animation != null)
		{
			// Disabled in Awake so the legacy Animation cannot play before other scripts run.
			animation.enabled = false;
		}
	}
}
