/*
 * Holds references to one objective entry's description label and stroke object.
 */
using UnityEngine;

public class ObjectiveItem : MonoBehaviour {
	
	public GameObject stroke;
	public UILabel descLabel;
	
}
