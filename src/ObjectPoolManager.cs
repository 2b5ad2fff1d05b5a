/*
 * Manages PathologicalGames spawn pools. New preloads a prefab loaded through ResourcesManager
 * into a named or default SpawnPool and records the prefab path under that pool's name. Spawn uses
 * a pool only for paths recorded for that pool, and tags each pooled instance with a PreLoadObject
 * carrying the pool name. Other paths are instantiated through ResourcesManager. Despawn reads
 * that tag to send an object back to its pool, or destroys untagged objects.
 */
using PathologicalGames;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Options that New copies onto a PrefabPool. The limit fields are read only when isLimitInstances
/// is true, and the cull fields only when isCullDespawned is true.
/// </summary>
public class PrefabPoolParameter
{
	public bool isLimitInstances;

	public bool isLimitFIFO;

	public int limitAmount;

	public bool isCullDespawned;

	public int cullAbove;

	public int cullDelay;

	public int cullMaxPerPass;
}

public class ObjectPoolManager
{
	private static ObjectPoolManager instance;

	/// <summary>
	/// Pool used by the overloads that take no pool. It is null until SetDefaultPool or
	/// CreateGlobalPool runs.
	/// </summary>
	private SpawnPool defaultPool;

	public SpawnPool globalPool;

	//记录预加载资源的信息，用于切换场景时移除
	private Dictionary<string, List<string>> preLoadFileList = new Dictionary<string, List<string>> ();

	public ObjectPoolManager ()
	{

	}

	public static ObjectPoolManager Instance {
		get {
			if (instance == null) {
				instance = new ObjectPoolManager ();
			}
			return instance;
		}
	}

	public void SetDefaultPool (SpawnPool spawnPool)
	{
		this.defaultPool = spawnPool;
	}

	/// <summary>
	/// Only the first call creates a pool and makes it the default. Later calls ignore poolName and
	/// owner and return the existing pool.
	/// </summary>
	public SpawnPool CreateGlobalPool (string poolName, GameObject owner)
	{
		if (this.globalPool == null) {
			this.globalPool = PoolManager.Pools.Create (poolName, owner);
			this.defaultPool = this.globalPool;
		}
		return this.globalPool;
	}
	
	public SpawnPool CreatePool (string poolName)
	{
		return PoolManager.Pools.Create (poolName);
	}
	
	public SpawnPool CreatePool (string poolName, GameObject owner)
	{
		return PoolManager.Pools.Create (poolName, owner);
	}

	public void New (string prefabName, int count)
	{
		New (this.defaultPool, prefabName, count);
	}
	
	public void New (string poolName, string prefabName, int count)
	{
		New (poolName, prefabName, count, null);
	}

	public void New (SpawnPool spawnPool, string prefabName, int count)
	{
		New (spawnPool, prefabName, count, null);
	}
	
	public void New (string poolName, string prefabName, int count, PrefabPoolParameter prefabPoolParameter)
	{
		SpawnPool spawnPool = PoolManager.Pools [poolName];
		New (spawnPool, prefabName, count, prefabPoolParameter);
	}
	
	public void New (SpawnPool spawnPool, string prefabName, int count, PrefabPoolParameter prefabPoolParameter)
	{
		GameObject go = ResourcesManager.Instance.ResourcesLoad (prefabName) as GameObject;
		// A prefab that fails to load leaves both the record and the pool unchanged.
		if (go == null) {
			return;
		}

		// Each path is recorded once per pool. Spawn relies on this record to decide whether to
		// use the pool.
		if (preLoadFileList.ContainsKey (spawnPool.poolName)) {
			if (preLoadFileList [spawnPool.poolName].Contains (prefabName) == false) {
				preLoadFileList [spawnPool.poolName].Add (prefabName);
			}
		} else {
			List<string> list = new List<string> ();
			list.Add (prefabName);
			preLoadFileList.Add (spawnPool.poolName, list);
		}
		
		PrefabPool prefabPool = new PrefabPool (go.transform);
		// preloadAmount is the number of instances the pool creates up front for this prefab.
		prefabPool.preloadAmount = count;
		if (prefabPoolParameter != null) {
			prefabPool.limitInstances = prefabPoolParameter.isLimitInstances;
			if (prefabPool.limitInstances) {
				prefabPool.limitFIFO = prefabPoolParameter.isLimitFIFO;
				prefabPool.limitAmount = prefabPoolParameter.limitAmount;
			}
			
			prefabPool.cullDespawned = prefabPoolParameter.isCullDespawned;
			if (prefabPool.cullDespawned) {
				prefabPool.cullAbove = prefabPoolParameter.cullAbove;
				prefabPool.cullDelay = prefabPoolParameter.cullDelay;
				prefabPool.cullMaxPerPass = prefabPoolParameter.cullMaxPerPass;
			}
		}
		
		spawnPool._perPrefabPoolOptions.Add (prefabPool);
		spawnPool.CreatePrefabPool (prefabPool);
	}
	
	public GameObject Spawn (string prefabName, Vector3 position, Quaternion rotation)
	{
		return Spawn (this.defaultPool, prefabName, position, rotation);
	}
	
	public GameObject Spawn (string poolName, string prefabName, Vector3 position, Quaternion rotation)
	{
		SpawnPool spawnPool = PoolManager.Pools [poolName];
		return Spawn (spawnPool, prefabName, position, rotation);
	}
	
	public GameObject Spawn (SpawnPool spawnPool, string prefabName, Vector3 position, Quaternion rotation)
	{
		// Pools key prefabs by object name, so only the last path segment is passed. For example,
		// "Effects/Fire/Burst" spawns "Burst".
		if (preLoadFileList.ContainsKey (spawnPool.poolName) && preLoadFileList [spawnPool.poolName].Contains (prefabName)) {
			string[] breadCrumbs = prefabName.Split (new char[] {'/'});
			Transform tran = spawnPool.Spawn (breadCrumbs [breadCrumbs.Length - 1], position, rotation);
			// The tag is added once per instance. A reused pooled instance keeps it, so poolName
			// is written only when the tag is first added.
			PreLoadObject preLoadCom = tran.gameObject.GetComponent<PreLoadObject> ();
			if (preLoadCom == null) {
				preLoadCom = tran.gameObject.AddComponent<PreLoadObject> ();
				preLoadCom.poolName = spawnPool.poolName;
			}
			return tran.gameObject;
		}

		// Paths never preloaded into this pool get a fresh instance, with no tag.
		return ResourcesManager.Instance.ResourcesLoadInstance (prefabName, position, rotation);
	}

	public void Despawn (GameObject gameObject)
	{
		PreLoadObject preLoadCom = gameObject.GetComponent<PreLoadObject> ();
		// A tagged object that its pool no longer reports as spawned is left untouched, neither
		// despawned nor destroyed.
		if (preLoadCom != null) {
			SpawnPool spawnPool = PoolManager.Pools [preLoadCom.poolName];
			if (spawnPool.IsSpawned (gameObject.transform)) {
				spawnPool.Despawn (gameObject.transform);
			}
		} else {
			GameObject.Destroy (gameObject);
		}
	}

	public void Despawn (GameObject gameObject, float time)
	{
		PreLoadObject preLoadCom = gameObject.GetComponent<PreLoadObject> ();
		// Same routing as Despawn, with the return or destruction delayed by time seconds.
		if (preLoadCom != null) {
			SpawnPool spawnPool = PoolManager.Pools [preLoadCom.poolName];
			if (spawnPool.IsSpawned (gameObject.transform)) {
				spawnPool.Despawn (gameObject.transform, time);
			}
		} else {
			GameObject.Destroy (gameObject, time);
		}
	}

	public void DespawnAll (string poolName)
	{
		// A pool name that does not exist is ignored.
		if (PoolManager.Pools.ContainsKey (poolName)) {
			SpawnPool spawnPool = PoolManager.Pools [poolName];
			spawnPool.DespawnAll ();
		}
	}

	public void DespawnAll (SpawnPool spawnPool)
	{
		spawnPool.DespawnAll ();
	}

	public void DespawnAll ()
	{
		this.defaultPool.DespawnAll ();
	}

	public void DestoryPool (string poolName)
	{
		// The record is dropped even when no pool has that name, so Spawn stops routing those
		// paths to it.
		if (this.preLoadFileList.ContainsKey (poolName)) {
			this.preLoadFileList.Remove (poolName);
		}
		if (PoolManager.Pools.ContainsKey (poolName)) {
			SpawnPool spawnPool = PoolManager.Pools [poolName];
			// If the default pool goes away, the overloads that take no pool fall back to the
			// global pool, or to none when the global pool itself goes away.
			if (spawnPool == this.globalPool) {
				this.globalPool = null;
			}
			if (spawnPool == this.defaultPool) {
				this.defaultPool = this.globalPool;
			}
			PoolManager.Pools.Destroy (poolName);
		}
	}
}
