// Stand-in for NGUI's UITweener: a tween that remembers which way it was last played.
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public bool forward = true;

	public void Play (bool forward)
	{
		this.forward = forward;
		enabled = true;
	}
}
