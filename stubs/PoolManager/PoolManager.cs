// Stand-in for Pool Manager's PoolManager (PathologicalGames): the spawn pools by name. A pool
// registers itself when its object awakes and leaves when it is destroyed. The scene that held the
// game's pool is not in the repository, so asking for a pool that no object holds makes one, as
// the scene would have had it.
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
        private readonly Dictionary<string, SpawnPool> m_pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                SpawnPool pool;
                if (m_pools.TryGetValue(key, out pool) && pool != null)
                {
                    return pool;
                }
                GameObject go = new GameObject(key + "Pool");
                // The game's pool outlives the scenes (set in its inspector): what the first
                // loading pooled, and the pooled enemies, serve every later battle.
                Object.DontDestroyOnLoad(go);
                pool = go.AddComponent<SpawnPool>();
                pool.poolName = key;
                m_pools[key] = pool;
                return pool;
            }
        }

        internal void Add(SpawnPool pool)
        {
            m_pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool held;
            if (m_pools.TryGetValue(pool.poolName, out held) && ReferenceEquals(held, pool))
            {
                m_pools.Remove(pool.poolName);
            }
        }
    }
}
