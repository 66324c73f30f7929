/*
 * Maps each collider GameObject to the root object it belongs to. A second map holds that root
 * only when it carries a damage component. Add registers a pair, and GetRoot and GetRootDamages
 * look it up. Clear drops non-enemy entries, so enemy mappings survive across calls to Clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ColliderCache
{
	protected static ColliderCache m_Instance = new ColliderCache();
	public static ColliderCache Instance
	{
		get
		{
			return m_Instance;
		}
	}

	Hashtable m_colliders = new Hashtable();
	Hashtable m_damages = new Hashtable();
	
	public GameObject GetRoot(GameObject c)
	{
		// The Hashtable indexer returns null for an unknown key, so an unregistered object is its
		// own root.
		GameObject r = (GameObject)m_colliders[c];
		
		if(r == null)
		{
			r = c;
		}
		
		return r;
	}

	public GameObject GetRootDamages(GameObject c)
	{
		GameObject r = (GameObject)m_damages[c];
		// A root can get its damage component after its colliders were added (an enemy gets
		// HitHand when it is created), so a registered collider's root is looked at again.
		if (r == null && m_colliders.ContainsKey(c) && HasDamage((GameObject)m_colliders[c]))
		{
			r = (GameObject)m_colliders[c];
			// The found root is stored, so later lookups skip the component check.
			m_damages[c] = r;
		}
		return r;
	}

	public void Add(GameObject c, GameObject r)
	{
		// The first root given for a collider is kept; later Adds for the same collider do
		// nothing.
		if(m_colliders.ContainsKey(c) == false)
		{
			m_colliders.Add(c, r);
			if(HasDamage(r))
			{
				m_damages.Add(c, r);
			}
		}
	}

	// DamageHandler, SimpleDamage and SceneDestructible are BaseDamages.
	bool HasDamage(GameObject r)
	{
		// Uses Unity's object-to-bool conversion, so a destroyed or missing root counts as having
		// no damage.
		return r && (r.GetComponent<BaseDamage>() ||
			   r.GetComponent<BlindageDamage>() ||
			   r.GetComponent<BallonDamage>());
	}

	public void Clear()
	{
		// Keys are gathered first because removing from a Hashtable while enumerating it throws.
		List<object> tmpList = new List<object>();

		foreach (DictionaryEntry de in m_colliders)
		{
			GameObject tmpObj = (GameObject)de.Value;
			// Only entries whose root still exists and has no EnemyModel are removed.
			if(tmpObj && tmpObj.GetComponent<EnemyModel>() == null)
			{
				tmpList.Add(de.Key);
			}
		}
		for (int i = 0; i < tmpList.Count; i++)
		{
			m_colliders.Remove(tmpList[i]);
		}
		tmpList.Clear();
		
		foreach (DictionaryEntry de in m_damages)
		{
			GameObject tmpObj = (GameObject)de.Value;
			if(tmpObj && tmpObj.GetComponent<EnemyModel>() == null)
			{
				tmpList.Add(de.Key);
			}
		}
		for (int i = 0; i < tmpList.Count; i++)
		{
			m_damages.Remove(tmpList[i]);
		}
		tmpList.Clear();
	}
}
