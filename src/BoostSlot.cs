/*
 * A slot display that forwards clicks to BoostController.SelectSlot. The bright icon is cut down
 * to the remaining uses over a dark copy.
 */
using UnityEngine;

public class BoostSlot : MonoBehaviour
{
	public int index;
	public BoostController bc;
	public UITexture icon;
	public UITexture iconDark;
	
	public void Show (bool b)
	{
		icon.gameObject.active = b;
		iconDark.gameObject.active = b;
	}
	
	public void SetTexture (Texture2D tex)
	{
		icon.mainTexture = tex;
		iconDark.mainTexture = tex;
	}
	
	public void SetProgress (int i)
	{
		// Uses out of three: 3 shows the full icon, 1 shows the bottom third in both scale and UV
		// height.
		float f = i / 3f;
		icon.transform.localScale = new Vector3(icon.transform.localScale.x, icon.transform.localScale.y * f, 1);
		icon.uvRect = new Rect(0, 0, 1, f);
	}
	
	void Click ()
	{
		bc.SelectSlot(index);
	}
}
