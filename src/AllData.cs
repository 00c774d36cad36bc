/*
 * Two static flags, both false, read without an instance.
 */
using UnityEngine;

public class AllData
{
	public static bool proVersion = false;
	public static bool storeOn = false;
}
