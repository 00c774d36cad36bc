// Stand-in for NGUI's UICamera: taps reach an object only when its layer is in the eventReceiverMask
// of the scene's UICamera; with no UICamera in the scene, every tap goes through.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public int eventReceiverMask = -1;

	/// <summary>A tap on go: OnClick, when the scene's UICamera takes input on go's layer.</summary>
	public static void Tap (GameObject go)
	{
		UICamera cam = (UICamera)FindObjectOfType(typeof(UICamera));
		if (cam == null || (cam.eventReceiverMask & (1 << go.layer)) != 0)
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
