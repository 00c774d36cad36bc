/*
 * Fills the sprites in turn, each one covering segmentValue units of value: with segmentValue 20,
 * a value of 50 fills them 1, 1, 0.5, then 0.
 */
using UnityEngine;

public class UIRepeatProgressBar : MonoBehaviour
{
	public UISprite[] segments;
	public int segmentValue = 20;
	
	public void SetValueCurrent(int value)
	{
		for(int i = 0; i < segments.Length; i++)
		{
			segments[i].fillAmount = Mathf.Clamp01((value - i * segmentValue) / (float)segmentValue);
		}
	}
}
