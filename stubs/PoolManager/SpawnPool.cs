// Stand-in for Pool Manager's SpawnPool (PathologicalGames): a component that hands out instances
// of its prefabs. Spawn reuses a despawned instance (placed and made active again) before making a
// new one; Despawn makes an instance inactive and keeps it for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        [System.NonSerialized]
        private List<PrefabPool> m_prefabPools = new List<PrefabPool>();

        public Dictionary<string, PrefabPool> prefabPools
        {
            get
            {
                Dictionary<string, PrefabPool> byName = new Dictionary<string, PrefabPool>();
                foreach (PrefabPool p in m_prefabPools)
                {
                    byName[p.prefab.name] = p;
                }
                return byName;
            }
        }

        private void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                // Only "Pool" is removed from the object's name here; the real SpawnPool also
                // strips "(Clone)" when it derives the pool name.
                poolName = gameObject.name.Replace("Pool", "");
            }
            PoolManager.Pools.Add(this);
        }

        private void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (prefabPool.prefab == null)
            {
                throw new System.ArgumentException("SpawnPool " + poolName + ": the prefab pool has no prefab.");
            }
            // A prefab already in this pool is silently ignored here; the real SpawnPool throws an
            // exception when the same prefab is added twice.
            if (FindPool(prefabPool.prefab.name) != null)
            {
                return;
            }
            prefabPool.m_pool = this;
            m_prefabPools.Add(prefabPool);
            for (int i = prefabPool.Total; i < prefabPool.preloadAmount; i++)
            {
                Transform inst = prefabPool.MakeInstance();
                inst.gameObject.SetActive(false);
                prefabPool.m_despawned.Add(inst);
            }
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            PrefabPool pool = FindPool(prefabName);
            if (pool == null)
            {
                throw new KeyNotFoundException("SpawnPool " + poolName + ": no prefab named '" + prefabName + "'.");
            }
            pool.Forget();
            Transform inst;
            if (pool.m_despawned.Count > 0)
            {
                inst = pool.m_despawned[0];
                pool.m_despawned.RemoveAt(0);
                inst.SetParent(transform);
            }
            else
            {
                // New instances are made without any cap; the real PrefabPool can limit how many
                // exist (limitInstances), which this stub does not do.
                inst = pool.MakeInstance();
            }
            inst.position = pos;
            inst.rotation = rot;
            pool.m_spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        public bool IsSpawned(Transform instance)
        {
            return FindOwner(instance) != null;
        }

        public void Despawn(Transform instance, Transform parent)
        {
            PrefabPool pool = FindOwner(instance);
            if (pool == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool.");
                return;
            }
            pool.m_spawned.Remove(instance);
            pool.m_despawned.Add(instance);
            instance.gameObject.SetActive(false);
            instance.SetParent(parent);
            if (pool.cullDespawned && pool.Total > pool.cullAbove && pool.m_cullAt < 0f)
            {
                pool.m_cullAt = Time.time + pool.cullDelay;
            }
        }

        // Despawns every spawned instance; instances destroyed meanwhile are dropped.
        public void DespawnAll2()
        {
            foreach (PrefabPool pool in m_prefabPools)
            {
                pool.Forget();
                foreach (Transform inst in pool.m_spawned.ToArray())
                {
                    Despawn(inst, transform);
                }
            }
        }

        private void Update()
        {
            foreach (PrefabPool pool in m_prefabPools)
            {
                if (pool.m_cullAt < 0f || Time.time < pool.m_cullAt)
                {
                    continue;
                }
                pool.Forget();
                int culled = 0;
                while (pool.Total > pool.cullAbove && pool.m_despawned.Count > 0 && culled < PrefabPool.CullMaxPerPass)
                {
                    Transform inst = pool.m_despawned[0];
                    pool.m_despawned.RemoveAt(0);
                    Destroy(inst.gameObject);
                    culled++;
                }
                pool.m_cullAt = pool.Total > pool.cullAbove && pool.m_despawned.Count > 0 ? Time.time + pool.cullDelay : -1f;
            }
        }

        private PrefabPool FindPool(string prefabName)
        {
            foreach (PrefabPool p in m_prefabPools)
            {
                if (p.prefab != null && p.prefab.name == prefabName)
                {
                    return p;
                }
            }
            return null;
        }

        private PrefabPool FindOwner(Transform instance)
        {
            if (instance == null)
            {
                return null;
            }
            foreach (PrefabPool p in m_prefabPools)
            {
                if (p.m_spawned.Contains(instance))
                {
                    return p;
                }
            }
            return null;
        }
    }
}
