// Stand-in for Pool Manager's PrefabPool (PathologicalGames): the instances of one prefab in a
// spawn pool, with its settings: how many to make up front, and whether despawned instances above
// a count are destroyed after a delay.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        internal const int CullMaxPerPass = 5;

        public Transform prefab;
        public int preloadAmount = 1;
        public bool cullDespawned;
        public int cullAbove = 50;
        public int cullDelay = 60;

        internal readonly List<Transform> m_spawned = new List<Transform>();
        internal readonly List<Transform> m_despawned = new List<Transform>();
        internal SpawnPool m_pool;
        internal int m_made;
        internal float m_cullAt = -1f;

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        internal int Total
        {
            get { return m_spawned.Count + m_despawned.Count; }
        }

        internal Transform MakeInstance()
        {
            Transform inst = Object.Instantiate(prefab.gameObject).transform;
            m_made++;
            inst.name = prefab.name + m_made.ToString("000");
            inst.SetParent(m_pool.transform);
            return inst;
        }

        internal void Forget()
        {
            m_spawned.RemoveAll(t => t == null);
            m_despawned.RemoveAll(t => t == null);
        }
    }
}
