/*
 * Keeps the first music object that has a clip alive and playing across scene loads; later copies,
 * and objects without a clip, destroy themselves.
 */
using UnityEngine;


// This is pretty dumb...
public class LHD2PersistentMusic : MonoBehaviour
{
	private static LHD2PersistentMusic instance;

	void Start()
	{
		if (instance == null && audio.clip != null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			audio.Play();
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}
}
