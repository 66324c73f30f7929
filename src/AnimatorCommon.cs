/*
 * Keeps one RuntimeAnimatorController per enemy type number, loading it from Resources the first
 * time it is requested. GetAnimator returns the cached controller, or loads one through Create and
 * stores it. CreateOneType and the InitCommonAnimator coroutine fill the cache ahead of time, so a
 * later GetAnimator does not stall. Clear empties the cache, and the next request loads again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动画管理器：管理不同类型的敌人的动画
/// </summary>
public class AnimatorCommon
{
    private static AnimatorCommon m_instance;
    /// <summary>
    /// Keyed by the type number rather than by resource name. Types that share a controller file
    /// therefore each get their own entry, though they point to the same loaded asset.
    /// </summary>
    private Dictionary<int, RuntimeAnimatorController> m_animtorDict;
    private AnimatorCommon()
    {
        m_animtorDict = new Dictionary<int, RuntimeAnimatorController>();
    }
    /// <summary>
    /// 单例
    /// </summary>
    public static AnimatorCommon Instance
    {
        get
        {
            if (m_instance == null)
            {
                // Created lazily on first access.
                m_instance = new AnimatorCommon();
            }
            return m_instance;
        }
    }
    /// <summary>
    /// 清理
    /// </summary>
    public void Clear()
    {
        m_animtorDict.Clear();
    }
    /// <summary>
    /// 根据不同的类型获取不同的动画
    /// </summary>
    /// <param name="type">敌人类型</param>
    /// <returns></returns>
    public RuntimeAnimatorController GetAnimator(int type)
    {
        RuntimeAnimatorController ret = null;
        // A type whose load returned null keeps that null in the cache. Later calls return null
        // without trying to load again, until Clear is called.
        if (m_animtorDict.TryGetValue(type,out ret))
        {
            return ret;
        }
        ret = Create(type);
        // Add cannot meet a duplicate key here, because the TryGetValue just above showed the key
        // was absent.
        m_animtorDict.Add(type, ret);
        return ret;
    }
    private RuntimeAnimatorController Create(int type)
    {
        string name = string.Empty;
        // Any int is accepted by the cast. Values with no case below load "enemy_normal".
        EnemyModel.E_ENEMY_TYPE enemyType= (EnemyModel.E_ENEMY_TYPE)type;
        switch (enemyType)
        {
            case EnemyModel.E_ENEMY_TYPE.BUST:
                name = "enemy_bust";
                break;
            case EnemyModel.E_ENEMY_TYPE.FLEEPEOPLE:
            // Some types share one resource: these two use "enemy_people1", ZOMBIE_THROW reuses
            // "enemy_zombie_nf1", and GOLDENENEMY reuses "enemy_bust".
            case EnemyModel.E_ENEMY_TYPE.SURRENDERPEOPLE:
                name = "enemy_people1";
                break;
            case EnemyModel.E_ENEMY_TYPE.KIDNAP:
                name = "enemy_kidnap";
                break;
            case EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER:
                name = "Boss_Shooter";
                break;
            case EnemyModel.E_ENEMY_TYPE.KINGSHIELD:
                name = "enemy_dunwang";
                break;
            case EnemyModel.E_ENEMY_TYPE.COWBOY:
                name = "enemy_niuzai";
                break;
            case EnemyModel.E_ENEMY_TYPE.UAV:
                name = "enemy_uav";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_NF1:
                name = "enemy_zombie_nf1";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_THROW:
                name = "enemy_zombie_nf1";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_NM1:
                name = "enemy_zombie_nm1";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOMB:
                name = "enemy_zombie_bomb";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_SHEILD:
                name = "enemy_zombie_sheild";
                break;
            case EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1:
                name = "enemy_zombie_boss1";
                break;
            case EnemyModel.E_ENEMY_TYPE.GOLDENENEMY:
                name = "enemy_bust";
                break;
            case EnemyModel.E_ENEMY_TYPE.TANK:
                name = "enemy_tanktrack";
                break;
            case EnemyModel.E_ENEMY_TYPE.HELICOPTER:
                name = "enemy_helicopter";
                break;
            default:
                name = "enemy_normal";
                break;
        }
        // The name is a path relative to a Resources folder. Resources.Load returns null when
        // nothing of this type is found there.
        RuntimeAnimatorController ret = Resources.Load<RuntimeAnimatorController>(name);
        return ret;
    }
    //提前加载一个类型的动画,防止切换时候卡顿
    public void CreateOneType(int type)
    {
        // Types already cached are skipped, so calling this again costs nothing.
        if (!m_animtorDict.ContainsKey(type))
        {
            m_animtorDict.Add(type, Create(type));
        }
    }
    // Loads the controllers of every enemy type of the enemy table ahead, one a frame.
    public IEnumerator InitCommonAnimator()
    {
        CSVReader table = enemy.Instance();
        // Loads one table row per frame, because it yields null after each row. A type that
        // appears on several rows is loaded only once. It must run as a coroutine, for example
        // through StartCoroutine; calling it directly does nothing.
        for (int i = 0; i < table.num(); i++)
        {
            CreateOneType(table.getInt(i, "enemy_type"));
            yield return null;
        }
    }
}
