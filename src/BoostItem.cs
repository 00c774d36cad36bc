/*
 * A shop entry that shows its price, toggles its icon and forwards clicks to
 * BoostController.SelectBoost with its index.
 */
using UnityEngine;

public class BoostItem : MonoBehaviour
{
	public int index;
	public BoostController bc;
	public UILabel priceLabel;
	public GameObject iconRoot;
	public Texture2D icon;
	public int price = 1000;
	
	void Start ()
	{
		priceLabel.text = string.Format("{0:n0}", price);
	}
	
	public void Show (bool b)
	{
		iconRoot.active = b;
	}
	
	void Click ()
	{
		bc.SelectBoost(index);
	}
}
