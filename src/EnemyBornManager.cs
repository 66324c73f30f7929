using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a battle scene: sets the player up from the save data, walks the player through the
/// stages of the level, brings each stage's enemies in wave by wave from the level's tables, and
/// reports the battle won when the last stage is cleared (endless battles never run out of
/// stages: their stages repeat).
/// A stage is a row of the level config (GetLevelConfigData), whose player_move_point and
/// BattleGroundCenter are "x|y|z" positions. Its enemies are the rows of the level data
/// (GetLevelDataData) whose level is the stage number, the scroll level count plus one: each row
/// brings enemy_number enemies of enemy_ID, spawn_delay seconds after its wave starts and one
/// second apart, at the scene point "spawn_" + spawn_pos (adventure rows also name their level in
/// level_ID). A wave starts when the one before it is cleared; hostages and other people are not
/// counted.
/// The player (PlayerData) must be in the scene before this wakes.
/// </summary>
public class EnemyBornManager : MonoBehaviour
{
    private const float BORN_GAP = 1f;

    // The battle screen's root.
    public GameObject m_sceneUI;

    private static EnemyBornManager m_instance;
    private PlayerData m_player;
    private Transform m_battleCenter;
    private List<EnemyModel> m_enemys = new List<EnemyModel>();
    private List<EnemyModel> m_people = new List<EnemyModel>();
    private CSVReader m_data;
    private List<int> m_rows = new List<int>();
    private int m_wave;
    private int m_waiting;
    private bool m_arrived;
    private bool m_stopped;

    public static EnemyBornManager Instance
    {
        get { return m_instance; }
    }

    void Awake()
    {
        m_instance = this;
        m_battleCenter = new GameObject("BattleGroundCenter").transform;
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, GetPlayerData);
        vp_GlobalEventReturn<Transform>.Register(EventName.BATTLEGROUNDCENTER, GetBattleCenter);
        vp_GlobalEvent.Register(EventName.REACHTARGET, ReachTarget);
        vp_GlobalEvent.Register(EventName.START_BORN, StartBorn);
        vp_GlobalEvent<EnemyModel>.Register(EventName.ENEMYDEAD, EnemyDead);

        // Colliders of the last scene are gone; the pooled enemies' stay.
        ColliderCache.Instance.Clear();
        PlayerDataManager manager = PlayerDataManager.GetInstance();
        manager.m_IsGameOver = false;
        m_player = FindObjectOfType<PlayerData>();
        m_player.gameObject.layer = Layers.Police;
        if (m_player.GetComponent<DamageHandler>() == null)
        {
            m_player.gameObject.AddComponent<DamageHandler>();
        }
        m_player.initAll(manager.P_playerData, manager.P_weaponData, manager.P_itemData);
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite)
        {
            EndlessCalculation.Instance.Begin();
        }
    }

    void Start()
    {
        GameModeManager modeManager = GameModeManager.Instance;
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
        {
            modeManager.Init();
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
        {
            modeManager.SetPvpGameMode((int)GlobalLevelData.Instance.levelNum);
        }
        int drone = SaveManager.Instance.CurDrone();
        if (drone != 0)
        {
            vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_CREATE_PLAYERUAC, drone);
        }
        m_data = GlobalLevelData.Instance.GetLevelDataData();
        for (int i = 0; i < m_data.num(); i++)
        {
            if (GlobalLevelData.Instance.CurModeType != EN_MODETYPE.E_Adventure || m_data.get(i, "level_ID") == GetLevelConfigId())
            {
                m_rows.Add(i);
            }
        }
        GlobalLevelData.Instance.SetScrollLevelCount(0);
        vp_GlobalEvent<int>.Send(EventName.GAME_START, 0);
        GoToStage();
    }

    void OnDestroy()
    {
        vp_GlobalEventReturn<PlayerData>.Unregister(EventName.GETPLAYERDATA, GetPlayerData);
        vp_GlobalEventReturn<Transform>.Unregister(EventName.BATTLEGROUNDCENTER, GetBattleCenter);
        vp_GlobalEvent.Unregister(EventName.REACHTARGET, ReachTarget);
        vp_GlobalEvent.Unregister(EventName.START_BORN, StartBorn);
        vp_GlobalEvent<EnemyModel>.Unregister(EventName.ENEMYDEAD, EnemyDead);
    }

    private PlayerData GetPlayerData()
    {
        return m_player;
    }

    private Transform GetBattleCenter()
    {
        return m_battleCenter;
    }

    // The level config row of the current stage.
    public string GetLevelConfigId()
    {
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
        {
            return GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum);
        }
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
        {
            return GlobalLevelData.Instance.levelNum.ToString();
        }
        CSVReader config = GlobalLevelData.Instance.GetLevelConfigData();
        return config.get((int)GlobalLevelData.Instance.GetScrollLevelCount() % config.num(), "no");
    }

    private void GoToStage()
    {
        CSVReader config = GlobalLevelData.Instance.GetLevelConfigData();
        string id = GetLevelConfigId();
        m_battleCenter.position = config.GetVect3ById(id, "BattleGroundCenter");
        m_player.m_TargetPos = config.GetVect3ById(id, "player_move_point");
        m_arrived = false;
        vp_GlobalEvent.Send(EventName.NEWLEVEL);
        vp_GlobalEvent.Send(EventName.AGENTMOVE);
    }

    private void ReachTarget()
    {
        if (m_arrived || m_stopped)
        {
            return;
        }
        m_arrived = true;
        bool banner = GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite || GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1;
        // Tag 2 turns the camera to the center as well; the first golden mode turns it its own way.
        vp_GlobalEvent<int>.Send(EventName.ROTATETOCENTER, GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1 ? 0 : 2);
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        // Endless and the first golden mode show the stage's banner first, which sends START_BORN.
        if (!banner)
        {
            StartBorn();
        }
    }

    private void StartBorn()
    {
        m_wave = 0;
        if (!NextWave())
        {
            StageClear(null);
        }
    }

    // Schedules the next wave of the stage; false when the stage has no more waves.
    private bool NextWave()
    {
        m_wave++;
        int stage = Stage((int)GlobalLevelData.Instance.GetScrollLevelCount());
        foreach (int i in m_rows)
        {
            if (m_data.getInt(i, "level") != stage || m_data.getInt(i, "wave") != m_wave)
            {
                continue;
            }
            for (int k = 0; k < m_data.getInt(i, "enemy_number"); k++)
            {
                m_waiting++;
                StartCoroutine(Born(i, m_data.getFloat(i, "spawn_delay") + k * BORN_GAP));
            }
        }
        return m_waiting > 0;
    }

    // The stage number of a scroll level count; endless battles go round their stages again.
    private int Stage(int _scroll)
    {
        if (GlobalLevelData.Instance.CurModeType != EN_MODETYPE.E_Infinite)
        {
            return _scroll + 1;
        }
        int last = 1;
        foreach (int i in m_rows)
        {
            last = Mathf.Max(last, m_data.getInt(i, "level"));
        }
        return _scroll % last + 1;
    }

    private IEnumerator Born(int _row, float _delay)
    {
        yield return new WaitForSeconds(_delay);
        m_waiting--;
        EnemyModel enemy = ResoucesLoading.Instance.GetAndSetEnemy(m_data.get(_row, "enemy_ID"));
        enemy.ID = m_data.get(_row, "ID");
        enemy.Wave = m_wave;
        enemy.spawn_pos = m_data.get(_row, "spawn_pos");
        enemy.attack_pos = m_data.get(_row, "attack_pos").Split('|');
        // An enemy whose spawn row (by its id; only adventure rows have one) has a levelGuide row
        // with blood1 gets the health guide; a pooled one without such a row has it turned off.
        string guide = m_data.get(_row, "id") ?? "-1";
        LevelBoosAk healthGuide = enemy.GetComponent<LevelBoosAk>();
        if (healthGuide == null && levelGuide.Instance().getIntById(guide, levelGuide._blood1) > 0)
        {
            healthGuide = enemy.gameObject.AddComponent<LevelBoosAk>();
        }
        if (healthGuide != null)
        {
            healthGuide.setEnemyID(enemy.ID);
            healthGuide.setBlood(Mathf.Max(0, levelGuide.Instance().getIntById(guide, levelGuide._blood1)), levelGuide.Instance().getIntById(guide, levelGuide._blood1_guide));
        }
        Transform point = GameObject.Find("spawn_" + enemy.spawn_pos).transform;
        enemy.transform.position = point.position;
        enemy.transform.rotation = point.rotation;
        enemy.Animator.gameObject.SetActive(true);
        enemy.Animator.enabled = true;
        // Flying and fixed enemies have no agent.
        if (enemy.NavMeshAgent)
        {
            enemy.NavMeshAgent.enabled = true;
        }
        enemy.Loaded = true;
        enemy.BehaviorTree.EnableBehavior();
        if (IsPeople(enemy))
        {
            m_people.Add(enemy);
        }
        else
        {
            m_enemys.Add(enemy);
        }
        if (enemy.IsBoss())
        {
            BattleUIManager.Instance.BossUIMgr.SetBoss(enemy);
        }
    }

    private static bool IsPeople(EnemyModel _enemy)
    {
        return _enemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.PEOPLE
            || _enemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.FLEEPEOPLE
            || _enemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.SURRENDERPEOPLE;
    }

    private void EnemyDead(EnemyModel _enemy)
    {
        // Killing someone the player should protect fails the modes that have such people.
        if (m_people.Remove(_enemy))
        {
            vp_GlobalEvent<EnemyModel>.Send(EventName.GAMEFAIL_MODE, _enemy);
            return;
        }
        if (!m_enemys.Remove(_enemy) || m_stopped || m_waiting > 0 || m_enemys.Count > 0)
        {
            return;
        }
        if (!NextWave())
        {
            StageClear(_enemy);
        }
    }

    private void StageClear(EnemyModel _lastEnemy)
    {
        int next = (int)GlobalLevelData.Instance.GetScrollLevelCount() + 1;
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite || HasStage(Stage(next)))
        {
            GlobalLevelData.Instance.SetScrollLevelCount(next);
            GoToStage();
        }
        else
        {
            vp_GlobalEvent<EnemyModel>.Send(EventName.GAMESUCESS_MODE, _lastEnemy);
        }
    }

    private bool HasStage(int _stage)
    {
        foreach (int i in m_rows)
        {
            if (m_data.getInt(i, "level") == _stage)
            {
                return true;
            }
        }
        return false;
    }

    // The enemies alive on the field, for the player's cannons.
    public List<Transform> GetActiveEnemys()
    {
        List<Transform> list = new List<Transform>();
        foreach (EnemyModel enemy in m_enemys)
        {
            if (enemy.Enemy_CurrentHp > 0)
            {
                list.Add(enemy.transform);
            }
        }
        return list;
    }

    // The person on the field with this logic id (the level data's ID), or null.
    public EnemyModel GetPeople(string _id)
    {
        return m_people.Find(p => p.ID == _id);
    }

    // Ends the battle's fighting: no more enemies come and those on the field stand still.
    public void StopAllEnemys()
    {
        m_stopped = true;
        m_waiting = 0;
        StopAllCoroutines();
        foreach (EnemyModel enemy in m_enemys)
        {
            enemy.BehaviorTree.DisableBehavior();
            enemy.Stop();
        }
        foreach (EnemyModel enemy in m_people)
        {
            enemy.BehaviorTree.DisableBehavior();
            enemy.Stop();
        }
    }
}
