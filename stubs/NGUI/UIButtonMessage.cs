// Stand-in for NGUI's UIButtonMessage: a click sends functionName to target (or to this object).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick ()
	{
		(target != null ? target : gameObject).SendMessage(functionName);
	}
}
