// Stand-in for Path-o-logical Games' PoolManager (PathologicalGames): pools of reused, deactivated clones.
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
		/// <summary>
		/// Pools are only added and removed here. The plugin's PoolManager.Pools is also looked up
		/// by name (Pools[name]), which this stub does not offer.
		/// </summary>
		private readonly Dictionary<string, SpawnPool> _pools = new Dictionary<string, SpawnPool>();

		// Adds a SpawnPool to owner; the pool takes owner's name during Awake, as in the real plugin.
		public SpawnPool Create(string poolName, GameObject owner)
		{
			string ownerName = owner.name;
			owner.name = poolName;
			SpawnPool pool;
			try { pool = owner.AddComponent<SpawnPool>(); }
			finally { owner.name = ownerName; }
			if (pool.poolName == "") pool.poolName = poolName;   // owner inactive: Awake comes later
			return pool;
		}

		internal void Add(SpawnPool pool) { _pools[pool.poolName] = pool; }

		internal void Remove(SpawnPool pool)
		{
			SpawnPool p;
			if (_pools.TryGetValue(pool.poolName, out p) && p == pool) _pools.Remove(pool.poolName);
		}
	}

	public class PrefabPool
	{
		public Transform prefab;
		public int preloadAmount = 1;   // kept for the callers; instances are made on demand
		internal readonly List<Transform> _spawned = new List<Transform>();
		internal readonly List<Transform> _despawned = new List<Transform>();

		public PrefabPool() { }
		public PrefabPool(Transform prefab) { this.prefab = prefab; }

		public int totalCount { get { return _spawned.Count + _despawned.Count; } }
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();   // inspector list, registered in Awake
		public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();
		private readonly List<Transform> _spawned = new List<Transform>();

		public Transform group { get { return transform; } }
		public int Count { get { return _spawned.Count; } }

		private void Awake()
		{
			if (poolName == "") poolName = gameObject.name.Replace("Pool", "").Replace("(Clone)", "");
			foreach (PrefabPool p in _perPrefabPoolOptions) CreatePrefabPool(p);
			PoolManager.Pools.Add(this);
		}

		private void OnDestroy()
		{
			PoolManager.Pools.Remove(this);
		}

		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (!prefabPools.ContainsKey(prefabPool.prefab.name)) prefabPools.Add(prefabPool.prefab.name, prefabPool);
		}

		public Transform Spawn(string prefabName)
		{
			PrefabPool p;
			if (!prefabPools.TryGetValue(prefabName, out p))
			{
				Debug.LogError(string.Format("SpawnPool {0}: no prefab named '{1}' in this pool", poolName, prefabName));
				return null;
			}
			return Spawn(p.prefab);
		}

		public Transform Spawn(Transform prefab)
		{
			return Spawn(prefab, Vector3.zero, Quaternion.identity);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			PrefabPool p;
			if (!prefabPools.TryGetValue(prefab.name, out p))
			{
				p = new PrefabPool(prefab);
				prefabPools[prefab.name] = p;
			}
			Transform inst;
			if (p._despawned.Count > 0)
			{
				inst = p._despawned[0];
				p._despawned.RemoveAt(0);
				inst.position = pos;
				inst.rotation = rot;
				inst.gameObject.SetActive(true);
			}
			else
			{
				GameObject go = Object.Instantiate(prefab.gameObject);
				inst = go.transform;
				inst.name += (p.totalCount + 1).ToString("#000");
				inst.position = pos;
				inst.rotation = rot;
			}
			p._spawned.Add(inst);
			if (inst.parent != group) inst.SetParent(group);
			_spawned.Add(inst);
			inst.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			foreach (PrefabPool p in prefabPools.Values)
			{
				if (!p._spawned.Remove(instance)) continue;
				p._despawned.Add(instance);
				_spawned.Remove(instance);
				instance.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
				instance.gameObject.SetActive(false);
				if (instance.parent != group) instance.SetParent(group);
				return;
			}
			Debug.LogError(string.Format("SpawnPool {0}: {1} not found in SpawnPool", poolName, instance.name));
		}

		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DoDespawnAfterSeconds(instance, seconds));
		}

		private IEnumerator DoDespawnAfterSeconds(Transform instance, float seconds)
		{
			GameObject go = instance.gameObject;
			while (seconds > 0f)
			{
				yield return null;
				if (go == null || !go.activeSelf) yield break;   // already despawned or destroyed
				seconds -= Time.deltaTime;
			}
			Despawn(instance);
		}

		public void DespawnAll()
		{
			foreach (Transform t in _spawned.ToArray()) Despawn(t);
		}
	}
}
