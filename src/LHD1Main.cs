using UnityEngine;
using System.Collections.Generic;

public class LHD1Main : MonoBehaviour
{
	public Transform target;
	public TextMesh sliceDescription;
	public Hackable slicee;
	public GameObject[] HideWithoutSliceable;

	public Transform victimPositioner;
	public Object victimPrefab;
	public float linger = 3.5f;

	/// <summary>
	/// Null means no respawn is pending; a value counts down to the next spawn.
	/// </summary>
	private float? countdown = null;
	private List<GameObject> toClear = new List<GameObject>();

	void Start()
	{
		// Spawn a victim right away when there is none
		if (slicee == null)
		{
			// A negative value makes the first Update spawn immediately.
			countdown = -1f;
		}
	}

	void SliceNow()
	{
		// Severed pieces are kept so they can be destroyed when the next victim appears.
		toClear.AddRange(LimbHacker.instance.severByPoint(slicee.gameObject, target.position));
	}

	void Update()
	{
		// Update managing the text in the corner
		string bodyPart = null;
		float angle = 0f;
		// Runs every frame to preview what a cut at target would do without cutting.
		if (slicee != null && LimbHacker.instance.determineSlice(slicee, target.position, ref bodyPart, ref angle))
		{
			sliceDescription.text = string.Format("{0} at {1}", bodyPart, angle);
		}
		else
		{
			sliceDescription.text = "Will not slice";
		}
		
		// Is there an item to slice?
		bool canSlice = slicee != null;
		foreach(GameObject hideable in HideWithoutSliceable)
		{
			if (hideable.activeSelf != canSlice)
			{
				hideable.SetActive(canSlice);
			}
		}
		
		// It only counts itself down when it was destroyed
		if (countdown.HasValue)
		{
			countdown -= Time.deltaTime;
			
			// Spawning happens before clearing old limbs, so the new victim appears while the
			// pieces linger until this moment.
			if (countdown.Value < 0f)
			{
				// stop the countdown
				countdown = null;
				
				// new Hackable
				GameObject victim = (GameObject)Instantiate(victimPrefab, victimPositioner.position, victimPositioner.rotation);
				// If the prefab has no Hackable, slicee stays null and the countdown restarts next
				// frame.
				slicee = victim.GetComponent<Hackable>();
				
				// clear up the old limbs
				foreach(GameObject clear in toClear)
				{
					if (clear != null)
					{
						Destroy(clear);
					}
				}
				toClear.Clear();
			}
		}
		else if (!canSlice)
		{
			// as soon as it's not available, setup the reset countdown to initiate a new one
			countdown = linger;
		}
	}
}
