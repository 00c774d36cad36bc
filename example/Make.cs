using UnityEngine;

/// <summary>
/// Small builders the scenes share: plain objects, components on new objects, prefabs kept under an
/// inactive parent (so they never run; their copies do) and buttons wired with UIButtonMessage.
/// </summary>
public static class Make
{
	static GameObject prefabs;

	public static GameObject Obj(string name, Transform parent = null, Vector3 localPos = default(Vector3))
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = localPos;
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, Vector3 localPos = default(Vector3)) where T : Component
	{
		return Obj(name, parent, localPos).AddComponent<T>();
	}

	public static GameObject Prefab(string name)
	{
		if (prefabs == null)
		{
			prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
		}
		return Obj(name, prefabs.transform);
	}

	public static GameObject Button(string name, Transform parent, GameObject target, string functionName)
	{
		GameObject go = Obj(name, parent);
		UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
		msg.target = target;
		msg.functionName = functionName;
		return go;
	}
}
