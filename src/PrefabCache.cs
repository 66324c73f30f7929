/*
 * Loads a prefab from Resources once per key and keeps its Transform in a dictionary; CreateOne
 * must run before Get, which returns null for a key never created or whose load failed.
 */
using System.Collections.Generic;
using UnityEngine;

// Prefabs loaded once from Resources and kept under a short key for the spawn pools.
public class PrefabCache
{
    private static PrefabCache m_instance = new PrefabCache();
    private Dictionary<string, Transform> m_prefabs = new Dictionary<string, Transform>();

    public static PrefabCache Instance
    {
        get { return m_instance; }
    }

    public void CreateOne(string path, string key)
    {
        // A repeated key is ignored even when its path differs.
        if (m_prefabs.ContainsKey(key))
        {
            return;
        }
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogError("PrefabCache: no prefab at " + path);
            return;
        }
        m_prefabs.Add(key, prefab.transform);
    }

    public Transform Get(string key)
    {
        Transform prefab;
        m_prefabs.TryGetValue(key, out prefab);
        return prefab;
    }
}
