/*
 * Severs a limb from a character hierarchy by finding the joint nearest a world point and
 * detaching the subtree under it. severByJoint records, by bone name, which bones fall in the
 * severed part. If the Hackable's handlers agree, a copy of the alternate prefab is trimmed to
 * those bones and the original joint is destroyed; otherwise the joint itself is unparented. Both
 * pieces then go to the slice handlers, and the Hackable component is removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public abstract class AbstractSliceHandler : MonoBehaviour
{
	public virtual void handleSlice(GameObject[] results)
	{}
	public virtual bool cloneAlternate(Dictionary<string, bool> hierarchyPresence)
	{
		return false;
	}
}

public class Hackable : MonoBehaviour
{
	// Needed if this particular object isn't on its own game object:
	public Transform[] severables = new Transform[0];
	public UnityEngine.Object alternatePrefab;

	public Material infillMaterial;
	public LimbHacker.Infill infillMode;
	public bool processTangents;

	public void handleSlice(GameObject[] results)
	{
		AbstractSliceHandler[] _toCall =
					gameObject.GetComponents<AbstractSliceHandler>();
		foreach (var _handler in _toCall)
			_handler.handleSlice(results);
	}

	/// <summary>
	/// Returns false without an alternate prefab. With a prefab it returns true if there is no
	/// handler or if any handler returns true; the |= calls every handler, even after one has
	/// agreed.
	/// </summary>
	public bool cloneAlternate(Dictionary<string, bool> hierarchyPresence)
	{
		if (alternatePrefab == null)
			return false;

		AbstractSliceHandler[] _toCall =
					gameObject.GetComponents<AbstractSliceHandler>();

		bool _any = false;
		if (_toCall.Length == 0)
			_any = true;

		foreach (var _handler in _toCall)
			_any |= _handler.cloneAlternate(hierarchyPresence);
		return _any;
	}
}

public class LimbHacker
{
	public static readonly LimbHacker instance = new LimbHacker();

	public enum Infill
	{
		None,
		Flat
	}

	public bool determineSlice(Hackable hackable, Vector3 point, ref string bodyPart, ref float angle)
	{
		Transform joint = nearestJoint(hackable, hackable.transform, point);
		if (joint == null)
			return false;
		// The bone points from the joint to its first child, or along the joint's forward axis at
		// a leaf; the angle to the point is in degrees, 0 to 180.
		Vector3 bone = joint.childCount > 0 ? joint.GetChild(0).position - joint.position : joint.forward;
		bodyPart = joint.name;
		angle = Vector3.Angle(bone, point - joint.position);
		return true;
	}

	public GameObject[] severByPoint(GameObject go, Vector3 point)
	{
		Transform joint = nearestJoint(go.GetComponent<Hackable>(), go.transform, point);
		// An empty array means the hierarchy has no joint to cut.
		if (joint == null)
			return new GameObject[0];
		return severByJoint(go, joint.name, 0f);
	}

	// rootTipProgression would place the cut along the mesh; no mesh is cut here.
	public GameObject[] severByJoint(GameObject go, string jointName, float rootTipProgression)
	{
		// Bones are matched by name: with duplicate names Find takes the first in depth-first
		// order, while the presence map keeps the last value written.
		List<Transform> bones = below(go.transform);
		Transform joint = bones.Find(t => t.name == jointName);
		if (joint == null)
			return new GameObject[0];

		List<Transform> part = below(joint);
		part.Add(joint);
		Dictionary<string, bool> presence = new Dictionary<string, bool>();
		foreach (Transform bone in bones)
			presence[bone.name] = part.Contains(bone);

		Hackable hackable = go.GetComponent<Hackable>();
		GameObject severed;
		// cloneAlternate runs before anything changes, so handlers judge the presence map against
		// an intact hierarchy.
		if (hackable != null && hackable.cloneAlternate(presence))
		{
			severed = (GameObject)UnityEngine.Object.Instantiate(hackable.alternatePrefab, go.transform.position, go.transform.rotation);
			trim(severed.transform, presence);
			// Destroy takes effect at the end of the frame, so the joint is still under go when
			// the handlers run.
			UnityEngine.Object.Destroy(joint.gameObject);
		}
		else
		{
			joint.parent = null;
			severed = joint.gameObject;
		}

		// The remaining object comes first and the severed piece second.
		GameObject[] results = new GameObject[] { go, severed };
		if (hackable != null)
		{
			hackable.handleSlice(results);
			// Without the Hackable, later severByPoint calls on go search every descendant,
			// because the severables list is gone.
			UnityEngine.Object.Destroy(hackable);
		}
		return results;
	}

	private static Transform nearestJoint(Hackable hackable, Transform root, Vector3 point)
	{
		// Explicit severables win when present; otherwise every descendant of root, but not root
		// itself, is a candidate. Squared distances keep the same order without square roots, and
		// on ties the earlier joint stays.
		IEnumerable<Transform> joints = (hackable != null && hackable.severables.Length > 0) ? hackable.severables : (IEnumerable<Transform>)below(root);
		Transform nearest = null;
		foreach (Transform joint in joints)
		{
			if (nearest == null || (joint.position - point).sqrMagnitude < (nearest.position - point).sqrMagnitude)
				nearest = joint;
		}
		return nearest;
	}

	private static List<Transform> below(Transform root)
	{
		List<Transform> list = new List<Transform>();
		// This builds a depth-first preorder: each child is followed by all its descendants before
		// the next sibling.
		for (int i = 0; i < root.childCount; i++)
		{
			list.Add(root.GetChild(i));
			list.AddRange(below(root.GetChild(i)));
		}
		return list;
	}

	// Keeps what is in the severed part or leads to it; never the root itself.
	private static void trim(Transform root, Dictionary<string, bool> presence)
	{
		// Destroy is deferred, so childCount and the child indices stay valid while this loop
		// removes children.
		for (int i = 0; i < root.childCount; i++)
		{
			Transform child = root.GetChild(i);
			if (keeps(child, presence))
				trim(child, presence);
			else
				UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	private static bool keeps(Transform t, Dictionary<string, bool> presence)
	{
		bool keep;
		presence.TryGetValue(t.name, out keep);
		// A node is kept if its name maps to true or any descendant is kept, and names missing
		// from the map count as false. For example, with the severed part {forearm, hand},
		// upperarm stays as the path to forearm while unrelated branches are destroyed.
		for (int i = 0; !keep && i < t.childCount; i++)
			keep = keeps(t.GetChild(i), presence);
		return keep;
	}
}
