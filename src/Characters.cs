/*
 * Serializable data record grouping one playable character's scene objects, animator, camera
 * focus, price, image and weapons.
 */
using UnityEngine;

[System.Serializable]
public class Characters {
	
	public GameObject rootObj;
	public Animator avatar;
	public Transform camFocus;
	public string name;
	public GameObject skillRoot;
	public int price;
	public Texture2D image;
	public GameObject[] weapons;
	public GameObject daggerObj;
}
