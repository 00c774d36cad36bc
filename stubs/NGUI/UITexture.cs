// Stand-in for NGUI's UITexture: the texture it shows and the part of it drawn.
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public Texture2D mainTexture;
	public Rect uvRect = new Rect(0, 0, 1, 1);
}
