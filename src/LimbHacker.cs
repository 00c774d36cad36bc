using System;
using System.Collections.Generic;
using UnityEngine;


public abstract class AbstractSliceHandler : MonoBehaviour
{
	/// <summary>
	/// Default handlers ignore the slice and decline cloning.
	/// </summary>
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

	/// <summary>
	/// Forwards the slice results to every slice handler on this object.
	/// </summary>
	public void handleSlice(GameObject[] results)
	{
		AbstractSliceHandler[] _toCall =
					gameObject.GetComponents<AbstractSliceHandler>();
		foreach (var _handler in _toCall)
			_handler.handleSlice(results);
	}

	/// <summary>
	/// Needs an alternate prefab. With no handlers it clones; otherwise any one handler agreeing is
	/// enough.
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
