/*
 * Pins a marker to its parent's on-screen position each frame, clamped to the screen edges, on a
 * virtual canvas whose height depends on the aspect ratio and whose width follows the screen's
 * proportions.
 */
using UnityEngine;

public class HUDIndicator : MonoBehaviour {
	
	private float w;
	private float h;
	public Transform target;
	private Camera mainCam;
	private Transform myT;
	
	void Awake()
	{
		myT = transform;
		mainCam = Camera.main;
		
		target = myT.parent;
		
		if( (float)Screen.width/Screen.height < 1.5f )
		{
			h = 768;
			
		}
		else
		{
			h = 640;
		}
	
		w = h * Screen.width/Screen.height;
	}
	
	void Update () 
	{
		Vector3 pos = mainCam.WorldToViewportPoint(target.position);
		float x,y;
		// Negative z means the target is behind the camera, where the projection comes out mirrored.
		if(pos.z>=0)
		{
			x = Mathf.Clamp(pos.x,0f,1f);
			y = Mathf.Clamp(pos.y,0f,1f);
		}
		else
		{
			x = Mathf.Clamp(1f-pos.x,0f,1f);
			y = Mathf.Clamp(1f-pos.y,0f,1f);
		}
		// The 16-unit margin keeps the marker inside the edge; for example, with w=1024 and x=1 it
		// lands at 1008.
		myT.localPosition = new Vector3( (w-32)*x+16,(h-32)*y+16,0);
		myT.localEulerAngles = Vector3.zero;
	}
}
