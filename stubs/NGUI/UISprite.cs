// Stand-in for NGUI's UISprite: how much of it is filled.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1f;
}
