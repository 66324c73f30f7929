/*
 * Singleton loader that fills the MyGame SpawnPool with prefabs listed in CSV tables and keeps a
 * cache of prebuilt EnemyModel objects. LoadPre runs the animator, AI data and two effect-table
 * coroutines side by side; each finished table bumps LoadedEffect, and LoadEnemy drops Loaded to 0
 * until the enemy table is done. CreatePrebab turns each row into a pool and spreads that work
 * across frames. GetAndSetEnemy hands out a cached model or builds a new one, callers return
 * models through AddModelCache, and RemoveEnemy despawns cached models named in a level's enemy
 * table. Awake must have set the instance and the pool before any of this runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using App;
using LogSystem;
using PathologicalGames;
using DG.Tweening;

public class ResoucesLoading : MonoBehaviour
{
    #region define
    /// <summary>
    /// These are level category indices; GetEnemyIdxConfig turns one into a table name, and
    /// RemoveEnemy leaves NORMAL_IDX enemies in place.
    /// </summary>
    public const int NORMAL_IDX = 1; //常规关卡
    public const int ZOMBIE_IDX = 2; //僵尸关
    public const int TOWN_IDX = 3; //末日城镇

    public static ResoucesLoading Instance
    {
        get { return instance; }
    }
    //bullet
    public static string ENEMY_BULLET = "EnemyGunBullet";
    public static string PLAYER_BULLET = "PlayerGunBullet";
    public static string ENEMYFIREBOMB = "FireBomb";
    public static string ENEMYFIREGROUND = "FireGround";
    public static string PLAYERGRENADE = "PlayerGrenade";
    public static string ENEMYGRENADE = "EnemyGrenade";
    public static string SHRAPNEL_ENEMY = "Shrapnel_enemy";
    public static string RPG_PRO = "RP_projectile";
    public static string RPG_PRO_ENEMY = "RP_projectile_enemy";
    public static string AXE_KINGSHIELD_BOSS = "KingShieldAxe";

    public static string DIREN_YUJING_HONG = "ef_direnyujing_hong";
    public static string DIREN_YUJING_HUANG = "ef_direnyujing_huang";
    public static string GRENADE_WARNING_RED = "ef_shoulei_yujing";
    public static string GRENADE_WARNING_GREEN = "ef_shoulei_yujing_lvse";

    public static string SKILL_WARNNING = "ef_Skill_warnning";
    public static string GRENADELINE = "line";
    public static string WARNLINE = "WarnLine";

    //特效
    public static string LASER1 = "Laser1";
    public static string LASER2 = "Laser2";
    

    //死亡通知
    public static string EF_DIMIAN = "ef_dimian_bao";
    public static string EF_SHADAI = "ef_dimian_bao_shadai";
    public static string EF_DIREN = "ef_shouji_diren_siwang";
    public static string EF_JIANGSHI = "ef_shouji_jiangshi_lvse";

    //无人机受击
    public static string EF_UAVHURT = "ef_wurenji_shouji";

    //火箭筒炮口效果
    public static string ROCKET_FIREEF = "ef_huojiantong_qiangkou01";

    //飞船 --- 下坠受击
    public static string EF_DROPDOWNHURT = "ef_boradHurt";

    //敌人被攻击
    public static string EF_DIREN_GONGJI = "ef_diren_gongji";

    //枪火特效
    public static string EF_GUNFIRE = "ef_gunfire";
    //普通的石头爆碎特效 
    public static string EF_BARRET_HOLE = "A_Weapon_Barret_lightning_BulletHole";

    //敌人血条
    public static string ENEMY_BLOOD = "EnemyBlood";
    //敌人扫描线
    public static string ENEMY_SCANE_PLATE = "EnemyScanPlane";
    //敌人击杀金币收集特效
    public static string ENEMY_SCORE = "EnemyScore";
    //掉落描述，掉落的墓碑上方文字
    public static string SCORE_DES = "ScoreDes";
    //金币数字
    public static string GoldEffect3D = "GoldEffect3D";
    public static string GoldEffect2D = "GoldEffect2D";

    //其他

    public static string ENEMYZOMBIEBOMB = "ZombieBomb";
    public static string RPG_BOMB = "ef_huojiantong_baozha";
    public static string OIL_BOMB = "ef_Youqitong_baozha";
    public static string AVATAR_BOMBEFFECT = "ef_quanpingbaozha";
    public static string AVATAR_BOMB = "AvatarBomb";
    public static string SPRAYVENOM = "SprayVenom";
    public static string SMOGBOMB = "ef_yanwu_dan";
    public static string EF_BUGG_ATTACK = "ef_daoguang_jianying";
    public static string SHBOSSHiTBOMB = "ef_M_zombie_boss1@hit";

    public static string SKILLBULLET = "SkillBullet";
    public static string REALBULLET = "RealBullet";

    //气球模型
    public static string NORMAL_BALLON = "NormalBallon";
    public static string DOG_BALLON = "DogBallon";
    public static string CAT_BALLON = "CatBallon";
    //气球爆裂
    public static string BALLOON_EXPLOSION = "ef_qiqiu_jisui";

    #endregion

    #region field
    /// <summary>
    /// Assigned in Awake, so Instance is null until then, and a later Awake replaces it.
    /// </summary>
    protected static ResoucesLoading instance;

    private SpawnPool m_spawnPool = null;
    /// <summary>
    /// Raised by one each time a LoadEffects coroutine finishes its table; nothing here resets it.
    /// </summary>
    private int m_loadedEffect = 0;
    /// <summary>
    /// Holds 0 while LoadEnemyIdxConfig is running and 1 once every enemy row has a pool.
    /// </summary>
    private int m_loaded = 0;
    private int m_preLoadIdx = NORMAL_IDX;
    /// <summary>
    /// Idle models available for reuse; GetAndSetEnemy removes the entry it hands out, so this
    /// cache never gives one model to two callers.
    /// </summary>
    List<EnemyModel> m_modelCache = new List<EnemyModel>();

    /// <summary>
    /// Matches the two LoadEffects calls in LoadPre, which is the value LoadedEffect reaches when
    /// both tables are done.
    /// </summary>
    public int EffectCount = 2;
    #endregion field



    #region property


    public int LoadedEffect
    {
        get { return m_loadedEffect; }
    }

    public int Loaded
    {
        get { return m_loaded; }
        set { m_loaded = value; }
    }

    public int PreLoadIdx
    {
        get { return m_preLoadIdx; }
        set { m_preLoadIdx = value; }
    }
    #endregion property



    #region method
    private void Awake()
    {
        instance = this;
        // Needs a SpawnPool registered under MyGame before this Awake runs.
        instance.m_spawnPool = PoolManager.Pools["MyGame"];
    }

    public void LoadPre()
    {
        // These coroutines run at the same time and interleave frame by frame; only the steps
        // inside each one are ordered.
        StartCoroutine(AniInit());
        StartCoroutine(AiInit());
        StartCoroutine(LoadEffects("PREFEB_CONFIG1"));
        StartCoroutine(LoadEffects("PREFEB_CONFIG2"));
    }

    public void LoadEnemy(int loadenemy)
    {
        StartCoroutine(LoadEnemyIdxConfig(loadenemy));
    }

    /// <summary>
    /// init ai
    /// </summary>
    /// <returns>The init.</returns>
    IEnumerator AiInit()
    {
        // Each yield return StartCoroutine waits for the inner routine to finish, so these four
        // loads run strictly one after another.
        yield return StartCoroutine(GlobalLevelData.Instance.InitAiCsv());
        yield return StartCoroutine(GlobalLevelData.Instance.InitPlayerPerform());
        yield return StartCoroutine(GlobalLevelData.Instance.InitEnemyPerform());
        yield return StartCoroutine(GlobalLevelData.Instance.InitPartnerPerform());
    }
    IEnumerator AniInit()
    {
        yield return StartCoroutine(AnimatorCommon.Instance.InitCommonAnimator());
    }
    /// <summary>
    /// 加载特定敌人类别
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadEnemyIdxConfig(int loadEnemy)
    {
        m_loaded = 0;
        yield return StartCoroutine(LoadAllEnemys(loadEnemy));
        m_loaded = 1;        
        yield return new WaitForEndOfFrame();
    }
    IEnumerator LoadEffects(string s)
    {
        CSVReader m_precsv = ConfigManager.GetCsvData(s);
        int i = 0;
        while (i < m_precsv.num())
        {
            // Rows load one at a time and each takes at least two frames, so a 10-row table needs
            // 20 or more frames.
            yield return StartCoroutine(CreatePrebab(m_precsv, i));
            i++;
        }
        m_loadedEffect++;
        yield return new WaitForEndOfFrame();
    }   
    IEnumerator LoadAllEnemys(int loadEnemy)
    {
        CSVReader m_enemycsv = GlobalLevelData.Instance.GetEnemyCsv();

        int count = m_enemycsv.num();

        yield return new WaitForEndOfFrame();
        for (int i = 0; i < count; i++)
        {
            yield return StartCoroutine(CreatePrebab(m_enemycsv, i));
        }

        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// 缓存敌人预制件
    /// </summary>
    /// <returns>The prebab.</returns>
    /// <param name="m_precsv">M_precsv.</param>
    /// <param name="i">The index.</param>
    IEnumerator CreatePrebab(CSVReader m_precsv, int i)
    {
        string key = m_precsv.get(i, "name");
        string path = m_precsv.get(i, "path");
        // The path and name columns are joined, so path Prefabs/ with name Laser1 gives
        // Prefabs/Laser1, while the name alone is the cache key.
        PrefabCache.Instance.CreateOne(path + key, key);

        yield return new WaitForEndOfFrame();
        int count = m_precsv.getInt(i, "count");
        // Only the first row with a given name creates a pool; a repeat in another table keeps the
        // first row's count.
        if (!m_spawnPool.prefabPools.ContainsKey(key))
        {
            PrefabPool pool = new PrefabPool(PrefabCache.Instance.Get(key));
            // The pool preloads count instances and culls despawned ones beyond count after the
            // cull delay of 2.
            pool.preloadAmount = count;
            pool.cullDespawned = true;
            pool.cullAbove = count;
            pool.cullDelay = 2;
            m_spawnPool.CreatePrefabPool(pool);
        }
        yield return new WaitForEndOfFrame();
    }



    /// <summary>
    /// 缓存敌人预制件
    /// </summary>
    /// <returns>The prebab.</returns>
    /// <param name="enemyCsv">Enemy csv.</param>
    /// <param name="i">The index.</param>
    IEnumerator CreateEnemy(CSVReader enemyCsv, int i)
    {
        // Builds enemy_nub models for one enemy ID and yields a frame between creating, setting
        // data and caching each one, so the work is spread out.
        string key = enemyCsv.get(i, "enemy_ID");
        int count = enemyCsv.getIntById(key, "enemy_nub");
        int index = 0;
        while (index < count)
        {
            EnemyModel model = CreateEnemyObject(key);
            yield return new WaitForEndOfFrame();
            SetEnemyData(key, model);
            yield return new WaitForEndOfFrame();
            model.SetEnemyBehavior();
            AddModelCache(model);

            yield return new WaitForEndOfFrame();
             index++;
        }
    }

    public void Remove(Transform t)
    {
        // Null transforms and ones this pool did not spawn are ignored; spawned ones are moved to
        // -500 on every axis and despawned back under the pool's transform.
        if (t == null) return;
        if (m_spawnPool != null && m_spawnPool.IsSpawned(t))
        {
            InitDespawnedObject(t);
            m_spawnPool.Despawn(t, m_spawnPool.transform);
        }        
    }
    public void RemoveAllDespawn()
    {
        if (m_spawnPool != null)
        {
            m_spawnPool.DespawnAll2();
        }
    }
    private void InitDespawnedObject(Transform prefab)
    {
        prefab.position = -500 * Vector3.one;
    }
    public GameObject Instantiate(string key)
    {
        // This overload spawns at the origin with no rotation.
        var obj = Instantiate(key, Vector3.zero, Quaternion.identity);
        return obj;
    }
    public void RestParent(Transform t)
    {
        t.SetParent(m_spawnPool.transform);
    }
    public GameObject Instantiate(string key, Vector3 pos, Quaternion rotation)
    {
        GameObject obj = m_spawnPool.Spawn(key, pos, rotation).gameObject;
        // Keeps every spawned object under the pool's transform, the same parent that RestParent
        // and Remove restore.
        obj.transform.SetParent(m_spawnPool.transform);
        return obj;
    }
    private EnemyModel CreateEnemy(string enemy_ID)
    {
        EnemyModel model = CreateEnemyObject(enemy_ID);
        
        SetEnemyData(enemy_ID, model);
        return model;
    }
    private void SetEnemyData(string enemy_ID, EnemyModel model)
    {
        model.CreateEnemy(enemy_ID);
        // The controller is picked by enemy_type cast to int; the animator is then disabled and
        // its object hidden until the model is used.
        model.Animator.runtimeAnimatorController = AnimatorCommon.Instance.GetAnimator((int)model.enemy_type);
        model.Animator.enabled = false;
        model.Animator.gameObject.SetActive(false);
    }

    /// <summary>
    /// 从非活体怪物路径 得到活体模型路径并且实例化
    /// </summary>
    /// <param name="enemy_ID"></param>
    /// <returns></returns>
    private EnemyModel CreateEnemyObject(string enemy_ID)
    {
        string enemy_model = enemy.Instance().getById(enemy_ID, "enemy_model");
        if (enemy_model.Equals("-1"))
        {
            Logger.LogError("can not find enemy enmey_ID=" + enemy_ID);
        }
        // The pool key is enemy plus the model column, so model 12 spawns enemy12; the object is
        // then moved to -255 on each axis.
        Transform npc = Instance.Instantiate("enemy" + enemy_model, Vector3.zero, Quaternion.identity).transform;
        npc.position = Vector3.one * -255;
        npc.gameObject.AddComponent<GoldTarget>();
        npc.gameObject.AddComponent<TicketTarget>();
        EnemyModel model = (EnemyModel)npc.GetComponent<EnemyModel>();
        return model;
    }

    /// <summary>
    /// 从池里面拿出对应的enemy并且设置
    /// </summary>
    /// <param name="enemy_ID"></param>
    /// <returns></returns>
    public EnemyModel GetAndSetEnemy(string enemy_ID)
    {
        int enemy_type = enemy.Instance().getIntById(enemy_ID, "enemy_type");
        string enemy_model = enemy.Instance().getById(enemy_ID, "enemy_model");
        if (enemy_type == -1)
        {
            Logger.LogError("can not find enemy enmey_ID=" + enemy_ID);
        }
        EnemyModel m_enemy = null;
        bool create = false;
        // A linear search finds the first idle model whose enemy_type and enemy_model both match;
        // a different ID that shares both is reused and re-keyed through SetData.
        for (int i = 0; i < m_modelCache.Count; i++)
        {
            m_enemy = m_modelCache[i];
            if (m_enemy.enemy_type == enemy_type && m_enemy.enemy_model == enemy_model)
            {
                if (!m_enemy.gameObject.activeSelf)
                {
                    m_enemy.gameObject.SetActive(true);
                }
                m_enemy.SetData(enemy_ID);
                create = true;
                break;
            }

        }
        // create is true only on a cache hit, and the hit is taken out of the cache; a miss builds
        // a fresh model with its behavior already set.
        if (create)
        {
            m_modelCache.Remove(m_enemy);
        }
        else
        {
            m_enemy = CreateEnemy(enemy_ID);
            m_enemy.SetEnemyBehavior();
        }
        return m_enemy;
    }

    public void AddModelCache(EnemyModel e)
    {
        // Adding a model that is already present does nothing, so returning one twice cannot
        // duplicate it.
        if(!m_modelCache.Contains(e))
            m_modelCache.Add(e);
    }

    private string GetEnemyIdxConfig(int idx)
    {
        // For example, idx 2 gives PREFEB_ENEMY2_CONFIG.
        string s = "PREFEB_ENEMY" + idx + "_CONFIG";
        return s;
    }

    public void RemoveEnemy(int idx)
    {
        if (idx == NORMAL_IDX)
            return;

        CSVReader m_precsv = ConfigManager.GetCsvData(GetEnemyIdxConfig(idx));
        for (int i = 0; i < m_precsv.num(); i++)
        {
            string key = m_precsv.get(i, "name");
            // Walks backward so RemoveAt does not shift an unvisited entry into the current slot;
            // with matches at 2 and 3, entry 3 goes first, then 2.
            for (int r = m_modelCache.Count - 1; r >=0 ; r--)
            {
                var _enemy = m_modelCache[r];
                // Rebuilt with the same enemy prefix that CreateEnemyObject uses, so it matches
                // the table's name column.
                string _key = "enemy"+_enemy.enemy_model;
                if (_key == key)
                {
                    m_modelCache.RemoveAt(r);
                    // This also despawns the object if this pool spawned it.
                    Remove(_enemy.transform);
                }
            }
        }
    }
    void OnDestroy()
    {
    }
    #endregion method
}
