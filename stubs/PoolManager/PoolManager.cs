// Stand-in for PoolManager: the named spawn pools of the loaded scene.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPools Pools = new SpawnPools();
}

public class SpawnPools
{
	readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPool this[string name]
	{
		get
		{
			SpawnPool pool;
			if (!pools.TryGetValue(name, out pool) || pool == null)
				pools[name] = pool = new GameObject(name).AddComponent<SpawnPool>();
			return pool;
		}
	}
}
