// Stand-in for NGUI's UILabel: the text it shows.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}
