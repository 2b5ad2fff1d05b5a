// Stands in for PoolManager (PathologicalGames): named pools that spawn prefab instances and reuse despawned ones (the cull and limit options are kept as set; culling does not run).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		private Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		/// <summary>A pool on a new GameObject named after it.</summary>
		public SpawnPool Create(string poolName)
		{
			return Create(poolName, new GameObject(poolName + "Pool"));
		}

		/// <summary>A pool on owner.</summary>
		public SpawnPool Create(string poolName, GameObject owner)
		{
			SpawnPool pool = owner.AddComponent<SpawnPool>();
			pool.poolName = poolName;
			pools[poolName] = pool;
			return pool;
		}

		public SpawnPool this[string key]
		{
			get { return pools[key]; }
		}

		public bool ContainsKey(string poolName)
		{
			return pools.ContainsKey(poolName);
		}

		/// <summary>Destroys the pool's GameObject with its instances; false when there is no such pool.</summary>
		public bool Destroy(string poolName)
		{
			SpawnPool pool;
			if (!pools.TryGetValue(poolName, out pool))
				return false;
			pools.Remove(poolName);
			if (pool != null)
				Object.Destroy(pool.gameObject);
			return true;
		}
	}

	public class PrefabPool
	{
		public Transform prefab;
		public int preloadAmount = 1;
		public bool limitInstances = false;
		public int limitAmount = 100;
		public bool limitFIFO = false;
		public bool cullDespawned = false;
		public int cullAbove = 50;
		public int cullDelay = 60;
		public int cullMaxPerPass = 5;

		internal List<Transform> spawned = new List<Transform>();
		internal List<Transform> despawned = new List<Transform>();

		public PrefabPool(Transform prefab)
		{
			this.prefab = prefab;
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

		private Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

		/// <summary>Registers the prefab pool under the prefab's name and preloads its instances, despawned.</summary>
		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			prefabPools[prefabPool.prefab.name] = prefabPool;
			for (int k = 0; k < prefabPool.preloadAmount; k++)
			{
				Transform inst = NewInstance(prefabPool);
				inst.gameObject.SetActive(false);
				prefabPool.despawned.Add(inst);
			}
		}

		/// <summary>An instance of the named prefab at pos/rot, a despawned one when there is one; null when the pool has no such prefab or its limit is reached.</summary>
		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			PrefabPool prefabPool;
			if (!prefabPools.TryGetValue(prefabName, out prefabPool))
			{
				Debug.LogError("SpawnPool " + poolName + ": no prefab pool for " + prefabName);
				return null;
			}
			Transform inst;
			if (prefabPool.despawned.Count > 0)
			{
				inst = prefabPool.despawned[0];
				prefabPool.despawned.RemoveAt(0);
			}
			else if (prefabPool.limitInstances && prefabPool.spawned.Count >= prefabPool.limitAmount)
			{
				if (!prefabPool.limitFIFO || prefabPool.spawned.Count == 0)
					return null;
				inst = prefabPool.spawned[0];
				prefabPool.spawned.RemoveAt(0);
				inst.gameObject.SetActive(false);
			}
			else
			{
				inst = NewInstance(prefabPool);
			}
			inst.position = pos;
			inst.rotation = rot;
			prefabPool.spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			foreach (PrefabPool prefabPool in prefabPools.Values)
			{
				if (prefabPool.spawned.Remove(instance))
				{
					prefabPool.despawned.Add(instance);
					instance.gameObject.SetActive(false);
					return;
				}
			}
		}

		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DespawnAfter(instance, seconds));
		}

		private IEnumerator DespawnAfter(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			Despawn(instance);
		}

		public void DespawnAll()
		{
			foreach (PrefabPool prefabPool in prefabPools.Values)
			{
				foreach (Transform inst in prefabPool.spawned.ToArray())
					Despawn(inst);
			}
		}

		public bool IsSpawned(Transform instance)
		{
			foreach (PrefabPool prefabPool in prefabPools.Values)
			{
				if (prefabPool.spawned.Contains(instance))
					return true;
			}
			return false;
		}

		private Transform NewInstance(PrefabPool prefabPool)
		{
			GameObject go = Object.Instantiate(prefabPool.prefab.gameObject);
			go.name = prefabPool.prefab.name;
			go.transform.parent = transform;
			return go.transform;
		}
	}
}
