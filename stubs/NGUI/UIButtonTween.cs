// Stand-in for NGUI's UIButtonTween: shows its target and plays the tweens on it.
using UnityEngine;

public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;

	public void Play (bool forward)
	{
		tweenTarget.SetActive(true);
		foreach (UITweener tw in tweenTarget.GetComponents<UITweener>())
			tw.Play(forward);
	}
}
