// Stand-in for PoolManager's SpawnPool: reuses despawned copies of prefabs.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
	readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
	readonly List<Transform> idle = new List<Transform>();

	public Transform Spawn (Transform prefab, Vector3 position, Quaternion rotation)
	{
		Transform t = idle.Find(i => prefabOf[i] == prefab);
		if (t != null)
			idle.Remove(t);
		else
		{
			t = Instantiate(prefab, position, rotation) as Transform;
			t.parent = transform;
			prefabOf[t] = prefab;
		}
		t.position = position;
		t.rotation = rotation;
		t.gameObject.SetActive(true);
		t.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
		return t;
	}

	public void Despawn (Transform t)
	{
		t.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
		t.gameObject.SetActive(false);
		// Nothing here checks that t came from this pool or is not already idle, so a second
		// Despawn lists it twice, where PoolManager reports an instance it does not hold as
		// spawned.
		idle.Add(t);
	}

	public void Despawn (Transform t, float seconds)
	{
		StartCoroutine(DespawnLater(t, seconds));
	}

	IEnumerator DespawnLater (Transform t, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if (!idle.Contains(t))
			Despawn(t);
	}
}
