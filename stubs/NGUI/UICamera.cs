// Stand-in for NGUI's UICamera: the layer mask of the objects that get input.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public int eventReceiverMask = -1;
}
