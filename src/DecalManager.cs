using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps spent bullets (left as bullet holes) and hit effects for a while, then gives them back to
/// the pool: at most MAX_DECALS bullets stay, effects go after EFFECT_TIME seconds.
/// </summary>
public class DecalManager
{
    private const int MAX_DECALS = 20;
    private const float EFFECT_TIME = 2f;

    private static DecalManager m_instance;
    private Queue<GameObject> m_decals = new Queue<GameObject>();

    public static DecalManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new DecalManager();
            }
            return m_instance;
        }
    }

    public void Add(GameObject _decal)
    {
        m_decals.Enqueue(_decal);
        while (m_decals.Count > MAX_DECALS)
        {
            Remove(m_decals.Dequeue());
        }
    }

    public void AddEffect(GameObject _effect)
    {
        TimerUtil.In(EFFECT_TIME, Remove, _effect);
    }

    private void Remove(object _obj)
    {
        GameObject go = (GameObject)_obj;
        // Objects of a level that was left are gone already.
        if (go != null)
        {
            ResoucesLoading.Instance.Remove(go.transform);
        }
    }
}
