/*
 * Holds one enemy's stats, AI tuning values and attached parts, and drives its spawn and death.
 * Awake collects the child components, builds the gun effect and a hidden RPG gun under the right
 * hand, and freezes the ragdoll. Start adds a name plate. Spawning goes through CreateEnemy, which
 * runs SetData to reset per-spawn state and read the enemy, enemyAI and defense tables, then
 * CreateAlert and CreateWeapon, which need the weapon data and laser owner set before them. Dead
 * or SelfDead lead into BasicDead, which releases the ragdoll or plays an explosion, notifies
 * listeners and schedules Disappear, which parks the object and returns it to the model cache for
 * reuse.
 */
using System.Collections.Generic;
using LogSystem;
using NS_AI;
using BehaviorDesigner.Runtime;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
#pragma warning disable 612

using UnityEngine;

/** 敌人属性类
 * */
public class EnemyModel : MonoBehaviour
{

    /// <summary>
    /// SetData puts the state back to Normal on every spawn, so a reused model never starts with a
    /// leftover state.
    /// </summary>
    public enum E_ENEMY_STATE
    {
        Normal,
        Invincible,
    }
    // 出生位置
    public string spawn_pos;

    /** *攻击地点组 **/
    public string[] attack_pos;



    // 敌人ID
    public string ID;

    // enemy表 ID 字段
    public string enemy_ID;

    // 关卡ID
    public string Level_ID;

    // 模型资源
    public string enemy_model;

    // 敌人类型
    public int enemy_type;

    // 敌人名称
    public string enemy_name;

    // 等级
    public string enemy_LV;

    // Hp
    public float enemy_HP;

    // 当前Hp
    private float enemy_CurrentHp;

    /// <summary>
    /// Filled in InitEnemyData from the enemy table column "hit_probability".
    /// </summary>
    public float Enemy_HitRate { get; set; }

    /// <summary>
    /// Writes to this property also notify listeners on this GameObject. InitEnemyData and Awake
    /// write the backing field directly, so those resets send no event.
    /// </summary>
    public float Enemy_CurrentHp
    {
        get { return enemy_CurrentHp; }
        set
        {
            // An event goes out when the value changes, or when either the old or the new value is
            // zero. With current 50, setting 50 sends nothing and setting 30 sends 30. With
            // current 0, setting 0 still sends, so death at zero HP is reported even if zero was
            // already stored.
            if (value != enemy_CurrentHp || value == 0 || enemy_CurrentHp == 0)
            {
                vp_TargetEvent<float>.Send(
                   this.gameObject,
                   EventName.CHANGEENEMYHP,
                   value,
                   vp_TargetEventOptions.DontRequireReceiver);
            }
            enemy_CurrentHp = value;
        }
    }

    // 防御力
    private float enemy_def;
    public float Enemy_def
    {
        get { return enemy_def; }
        set { enemy_def = value; }
    }
    // 是否已经逃离

    bool m_IsEscaped;

    // 移动速度
    private float enemy_speed;
    public float Enemy_speed
    {
        get { return enemy_speed; }
        set { enemy_speed = value; }
    }

    // 武器
    public string wpn_all_ID;

    // 攻击力
    public float enemy_atk;

    // AI ID
    public string enemyAI_ID;

    // EnemyAI类
    /*****
     * EnemyAI
     * * *瞄准时间区间下限**
     */
    public float aim_lowerlimit;

    /*****
     * EnemyAI
     * * *瞄准时间区间上限**
     */
    public float aim_upperlimit;

    /*****
     * EnemyAI
     * * *瞄准-换弹概率**
     */
    public float aim_reload;

    /*****
     * EnemyAI
     * * *瞄准-移动占比**
     */
    public float aim_move;

    /*****
     * EnemyAI
     * * *换弹-换弹概率**
     */
    public float reload_yes;

    /*****
     * EnemyAI
     * * *换弹-瞄准概率**
     */
    public float reload_no;

    /*****
     * EnemyAI
     * * *射击-瞄准概率**
     */
    public float shot_lowerlimit;

    /*****
     * EnemyAI
     * * *射击-瞄准-移动概率**
     */
    public float shot_upperlimit;

    /*****
     * EnemyAI
     * * *射击-待机概率**
     */
    public float shot_stay;

    /*****
     * EnemyAI
     * * *射击-移动概率**
     */
    public float shot_move;

    /*****
     * EnemyAI
     * * *射击-射击概率**
     */
    public float shot_fire;

    /*****
     * EnemyAI
     * * *射击-其它概率**
     */
    public float shot_other;

    /*****
     * EnemyAI
     * * *掩体后间隔时间下限**
     */
    public float gap_lowerlimit;

    /*****
     * EnemyAI
     * * *掩体后间隔时间上限**
     */
    public float gap_upperlimit;

    /*****
     * EnemyAI
     * * *瞄准移动时蹲/站比**
     */
    public float aim_crouch;

    /*****
     * EnemyAI
     * * *射击后动时蹲/站比**
     */
    public float shot_crouch;

    /*****
     * EnemyAI
     * *出生后延时开枪--下限**
     */
    public float aim_delay_lowerlimit;

    /*****
     * EnemyAI
     * *出生后延时开枪--上限**
     */
    public float aim_delay_upperlimit;

    /*****
     * EnemyAI
     * * *瞄准后发呆时间--下限**
     */
    public float idle_lowerlimit;

    /*****
     * EnemyAI
     * * *瞄准后发呆时间--上限**
     */
    public float idle_upperlimit;

    /*****
     * EnemyAI
     * *移动发呆概率**
     */
    public float move_idle;

    /*****
     * EnemyAI
     * *瞄准发呆概率**
     */
    public float aim_idle;

    /*****
     * EnemyAI
     * * *被打后闪避概率**
     */
    public float hurt_dodge;

    /** *攻击距离（米）**/
    public float atk_distance;



    /** *头部防御力系数**/
    private float enemy_def_head;
    /// <summary>
    /// The head defense is worked out lazily as enemy_def times def_head and cached. For example,
    /// def 40 and def_head 0.5 give 20. Any value at or below zero counts as not yet computed, so
    /// SetData clears it to 0 and the next read after new table data recomputes it.
    /// </summary>
    public float Enemy_def_head
    {
        get
        {
            if (enemy_def_head <= 0)
            {
                enemy_def_head = enemy_def * def_head;
            }
            return enemy_def_head;
        }
        set { enemy_def_head = value; }
    }

    /** *身体防御力系数**/
    private float enemy_def_body;
    /// <summary>
    /// Works like Enemy_def_head, but uses the def_body coefficient. A cached value at or below
    /// zero is recomputed on read.
    /// </summary>
    public float Enemy_def_body
    {
        get
        {
            if (enemy_def_body <= 0)
            {
                enemy_def_body = enemy_def * def_body;
            }
            return enemy_def_body;
        }
        set { enemy_def_body = value; }
    }

    /** *四肢防御力系数**/
    private float enemy_def_limbs;
    /// <summary>
    /// Works like Enemy_def_head, but uses the def_limbs coefficient. A cached value at or below
    /// zero is recomputed on read.
    /// </summary>
    public float Enemy_def_limbs
    {
        get
        {
            if (enemy_def_limbs <= 0)
            {
                enemy_def_limbs = enemy_def * def_limbs;
            }
            return enemy_def_limbs;
        }
        set { enemy_def_limbs = value; }
    }

    /** *敌人伤害类型**/
    private WeaponData m_weaponData;
    public WeaponData WeaponData
    {
        get { return m_weaponData; }
        set { m_weaponData = value; }
    }

    /// <summary>
    /// -1 marks "not loaded yet". SetData sets it back to -1 on each spawn.
    /// </summary>
    private ObscuredFloat m_wpnPower = -1f;
    public ObscuredFloat WpnPower
    {
        // On the first read after a reset, this copies Weapon_fire_power from the current weapon
        // data. If no weapon data is set, it stays -1 and is checked again on the next read. A
        // value set from outside is returned unchanged as long as it is not -1.
        get
        {
            if (m_wpnPower == -1 && m_weaponData != null)
            {
                m_wpnPower = m_weaponData.Weapon_fire_power;
            }
            return m_wpnPower;
        }
        set { m_wpnPower = value; }
    }

    /// <summary>
    /// Multiplier read from the enemy table. InitEnemyData applies it to the item damage range as
    /// soon as the item data loads.
    /// </summary>
    private ObscuredFloat item_power;
    public ObscuredFloat Item_power
    {
        get { return item_power; }
        set { item_power = value; }
    }



    /** *敌人使用效果类型**/
    private ItemUseData m_itemData;
    public ItemUseData ItemData
    {
        get { return m_itemData; }
        set { m_itemData = value; }
    }

    private bool m_loaded;
    public bool Loaded
    {
        get { return m_loaded; }
        set { m_loaded = value; }
    }

    /// <summary>
    /// Defaults to the string "-1". The class itself only reads it through guideStart, and that
    /// path uses Killed, not this field.
    /// </summary>
    private string m_arrived = "-1";
    public string Arrived
    {
        get { return m_arrived; }
        set { m_arrived = value; }
    }

    /// <summary>
    /// guideStart parses this as an int, so it must hold a numeric string. The default "-1" gives
    /// -1.
    /// </summary>
    private string m_killed = "-1";
    public string Killed
    {
        get { return m_killed; }
        set { m_killed = value; }
    }


    private int m_guideKilled = -1;
    public int guideKilled
    {
        get { return m_guideKilled; }
        set { m_guideKilled = value; }
    }

    /// <summary>
    /// Sent as the id in the per-second "EnemyBornTime" guide event and in the "EnemyDie" guide
    /// event.
    /// </summary>
    private string m_guideId = "-1";
    public string guideId
    {
        get { return m_guideId; }
        set { m_guideId = value; }
    }

    private string m_guidfire = "-1";
    public string GuidFire
    {
        get { return m_guidfire; }
        set { m_guidfire = value; }
    }

    private int m_guidBlood1 = 0;
    public int GuidBlood1
    {
        get { return m_guidBlood1; }
        set { m_guidBlood1 = value; }
    }

    private int m_guidBlood1_guide = 0;
    public int GuidBlood1Guide
    {
        get { return m_guidBlood1_guide; }
        set { m_guidBlood1_guide = value; }
    }

    /**出场延时
     * **/
    string[] m_borndelay = {  };
    public string[] Borndelay
    {
        get { return m_borndelay; }
        set { m_borndelay = value; }
    }

    // 怪物出现波次
    int m_wave = 0;
    public int Wave
    {
        get { return m_wave; }
        set { m_wave = value; }
    }

    // 动画
    private Animator m_animator;
    public Animator Animator
    {
        get { return m_animator; }
        set { m_animator = value; }
    }

    // 音频
    protected AudioSource m_Audio;
    public AudioSource Audio
    {
        get
        {
            return m_Audio;
        }
    }

    // 下一个目标位置（NavMesh）
    private Vector3 m_nextTarget;
    public Vector3 NextTarget
    {
        get { return m_nextTarget; }
        set { m_nextTarget = value; }
    }

    // 命中点
    private HitPoint m_hitPoint;
    public HitPoint HitPoint
    {
        get { return m_hitPoint; }
    }

    // 身体部位
    private BodyPoint[] m_bodyPoint;
    public BodyPoint[] BodyPoint
    {
        get { return m_bodyPoint; }
        set { m_bodyPoint = value; }
    }

    /// <summary>
    /// Filled by the same child lookup as m_bodyPoint in Awake. Dead walks it to push each body
    /// part's rigidbody.
    /// </summary>
    public BodyPoint[] m_bodys;

    // 射击器
    private Shooter m_shooter;
    public Shooter Shooter
    {
        get { return m_shooter; }
        set { m_shooter = value; }
    }

    // 行为树
    private BehaviorTree m_behaviorTree;
    public BehaviorTree BehaviorTree
    {
        get { return m_behaviorTree; }
        set { m_behaviorTree = value; }
    }

    // EnemyAI
    private NavMeshAgent m_navMeshAgent;
    public NavMeshAgent NavMeshAgent
    {
        get { return m_navMeshAgent; }
        set { m_navMeshAgent = value; }
    }

    RightHand m_rhand;
    public RightHand Rhand
    {
        get { return m_rhand; }
        set { m_rhand = value; }
    }

    /// <summary>
    /// The warning effect made by CreateAlert. It stays null for types that get no alert, and
    /// PlayAlert and Disappear check for that.
    /// </summary>
    Transform m_firealert;

    LaserOwer m_laserOwner;
    public LaserOwer LaserOwner
    {
        get { return m_laserOwner; }
    }

    MuzzleFlashOwer m_MuzzleFlashOwer;
    public MuzzleFlashOwer MuzzleFlashOwer
    {
        get { return m_MuzzleFlashOwer; }
    }

    RPGGun m_rpgGun;
    public RPGGun RpgGun
    {
        get { return m_rpgGun; }
        set { m_rpgGun = value; }
    }

    ShrapnelGun m_shrapnelGun;
    public ShrapnelGun ShrapnelGun
    {
        get { return m_shrapnelGun; }
        set { m_shrapnelGun = value; }
    }

    /// <summary>
    /// Every child rigidbody of the model. They are kinematic while the enemy is alive, released in
    /// BasicDead for ragdoll types, and made kinematic again in Disappear before the model is
    /// cached.
    /// </summary>
    Rigidbody[] m_rigibodys;
    /// <summary>
    /// Built once by initShrapnelGun and reused on later calls.
    /// </summary>
    GameObject m_shrapnelGunPrefab;

    // 激活条件
    float m_delayActive = 0;

    public float DelayActive
    {
        get { return m_delayActive; }
        set { m_delayActive = value; }
    }

    E_ENEMY_STATE m_enemyState = E_ENEMY_STATE.Normal;
    public E_ENEMY_STATE State
    {
        get { return m_enemyState; }
        set { m_enemyState = value; }
    }

    public GameObject m_FireBomb;

    /// <summary>
    /// While m_isUpdate is set, this counts seconds since it was switched on and fires a guide
    /// event once per whole second.
    /// </summary>
    void Update()
    {
        if (m_isUpdate)
        {
            m_allTime += Time.deltaTime;
            // The event fires only when the integer part of the timer changes. For example, if
            // m_allTime goes from 1.98 to 2.01 with guideId "5", the message is "5|2". The stored
            // second is updated even outside a fight scene, so a skipped second is never sent
            // later.
            if ((int)m_allTime != m_oldBornTime)
            {
                m_oldBornTime = (int)m_allTime;
                if (GuideSystem.Instance().isFightScene())
                {
                    vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnemyBornTime", guideId + "|" + (int)m_allTime);
                }

            }
        }
    }

    /// <summary>
    /// Starts at -1 so the first frame with a timer value below 1 still counts as a change and
    /// reports second 0.
    /// </summary>
    public int m_oldBornTime = -1;
    private void Awake()
    {
        // The true flag includes inactive children. Colliders on the Enemy or People layer are
        // mapped to this root object in ColliderCache, so a hit on any body part can be traced
        // back to the enemy.
        Collider[] list = GetComponentsInChildren<Collider>(true);
        for (int i = 0; i < list.Length; i++)
        {
            
            var layer = list[i].gameObject.layer;
            if (layer == Layers.Enemy || layer == Layers.People)
                ColliderCache.Instance.Add(list[i].gameObject, gameObject);
        }
        m_Audio = GetComponent<AudioSource>();
        m_hitPoint = GetComponentInChildren<HitPoint>();
        m_bodyPoint = GetComponentsInChildren<BodyPoint>();
        // The Animator child must exist. It starts disabled and is later enabled by code outside
        // this class.
        m_animator = GetComponentInChildren<Animator>();
        m_animator.enabled = false;
        m_rhand = GetComponentInChildren<RightHand>();
        // Without a RightHand child, no gun effect, laser owner, shooter or RPG gun is created.
        // CreateWeapon skips its whole body in that case, but CreateAlert, Attack and
        // SetCowBoyWeaponPos still need these parts.
        if (m_rhand)
        {
            GameObject rg = Instantiate(Resources.Load("effect/ef_gunfire"), m_rhand.transform.position, m_rhand.transform.rotation) as GameObject;
            rg.transform.SetParent(m_rhand.transform);
            // Fixed local offset and a 90 degree pitch that seat the gunfire effect in the hand.
            rg.transform.localPosition = new Vector3(0, -0.679f, 0.09f);
            rg.transform.localRotation = Quaternion.Euler(new Vector3(90, 0f, 0));
            rg.transform.localScale = Vector3.one;

            m_laserOwner = rg.GetComponentInChildren<LaserOwer>();
            m_MuzzleFlashOwer = rg.GetComponentInChildren<MuzzleFlashOwer>();
            m_shooter = rg.GetComponent<Shooter>();
            // The RPG gun is created for every enemy with a hand but starts inactive. CreateWeapon
            // shows it only for RPG and COWBOY types.
            GameObject rpgGun = Instantiate(Resources.Load("items/RPG_Gun"), m_rhand.transform.position, m_rhand.transform.rotation) as GameObject;
            rpgGun.transform.SetParent(m_rhand.transform);
            rpgGun.SetActive(false);
            m_rpgGun = rpgGun.GetComponent<RPGGun>();
        }
        m_navMeshAgent = GetComponent<NavMeshAgent>();
        m_behaviorTree = GetComponent<BehaviorTree>();
        m_bodys = GetComponentsInChildren<BodyPoint>();


        // Default values that stay in place until SetData loads the table row.
        gameObject.layer = Layers.Enemy;
        enemy_HP = 100;
        enemy_CurrentHp = 100;
        m_rigibodys = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < m_rigibodys.Length; i++)
        {
            // Keeps the ragdoll bodies driven by the animation until BasicDead releases them.
            m_rigibodys[i].isKinematic = true;
        }
        // Hooks hit visuals to ENEMY_HIT_EFFECT events aimed at this GameObject. OnDestroy removes
        // the same handler.
        vp_TargetEvent<Transform>.Register(gameObject, EventName.ENEMY_HIT_EFFECT, HitEffect);

        //缺词条添加攻击组件
        this.gameObject.AddComponent<DropHand>();
        this.gameObject.AddComponent<EnemyFactor>();
    }

    /// <summary>
    /// Needs m_rhand to be set, since the gun object is parented under the hand. The first call
    /// makes an empty GameObject carrying ShrapnelGun. Later calls reuse it, parent it again, hide
    /// it and call Init again.
    /// </summary>
    public void initShrapnelGun()
    {
        if (m_shrapnelGunPrefab == null)
        {
            m_shrapnelGunPrefab = new GameObject();
            m_shrapnelGunPrefab.AddComponent<ShrapnelGun>();
        }

        m_shrapnelGunPrefab.transform.SetParent(m_rhand.transform);
        m_shrapnelGunPrefab.SetActive(false);

        m_shrapnelGun = m_shrapnelGunPrefab.GetComponent<ShrapnelGun>();

        m_shrapnelGun.Init();
    }

    private void OnDestroy()
    {
        vp_TargetEvent<Transform>.Unregister(this.gameObject, EventName.ENEMY_HIT_EFFECT, HitEffect);
    }

    void Start()
    {
        // The name plate is parented under the enemy and told which model it belongs to. Dead
        // hides it, and SetData shows it again and sends the same event when a cached model spawns
        // again.
        GameObject enemyPlate = Instantiate(Resources.Load("actor/common/EnemyPlate"), this.transform.position, this.transform.rotation) as GameObject;
        m_namep = enemyPlate.transform;
        m_namep.SetParent(this.transform);
        vp_TargetEvent<EnemyModel>.Send(m_namep, EventName.ENEMY_NAME_CREATE, this, vp_TargetEventOptions.DontRequireReceiver);
    }

    Transform m_namep;

    /// <summary>
    /// 敌人逃逸成功;
    /// </summary>
    public void EscapeSucess()
    {
        if (!m_IsEscaped)
        {
            vp_GlobalEvent<EnemyModel>.Send(EventName.GAMEFAIL_MODE, this);
            m_IsEscaped = true;
        }
    }

    // 实例化敌人
    public void CreateEnemy(string enemy_ID)
    {
        SetData(enemy_ID);
        CreateAlert();
        CreateWeapon();
        this.gameObject.AddComponent<HitHand>();
    }

    /// <summary>
    /// GetComponentsInChildren with false only returns objects that are active in the hierarchy. It
    /// finds the effects that are currently shown.
    /// </summary>
    void ActiveEffect(bool active)
    {
        InviccibleEffect[] shds = transform.GetComponentsInChildren<InviccibleEffect>(false);
        foreach (InviccibleEffect shd in shds)
        {
            shd.gameObject.SetActive(active);
        }
    }

    //设置敌人信息
    public void SetData(string enemy_ID)
    {
        State = E_ENEMY_STATE.Normal;

        this.enemy_ID = enemy_ID;
        m_IsEscaped = false;
        // Zeroing these forces the lazy defense getters to recompute from the new enemy_def and
        // coefficients that InitEnemyData is about to load.
        enemy_def_head = 0;
        enemy_def_body = 0;
        enemy_def_limbs = 0;
        m_wpnPower = -1f;
        ActiveEffect(false);
        InitEnemyData();
        // UAV, HELICOPTER, FORT and FORTRESS keep their navigation agent untouched and get an
        // explosion effect instead. It is created once per model, hidden, and seated on the hit
        // point, and BasicDead shows it when the enemy dies.
        if (enemy_type == (int)E_ENEMY_TYPE.UAV || enemy_type == (int)E_ENEMY_TYPE.HELICOPTER || enemy_type == (int)E_ENEMY_TYPE.FORT || enemy_type == (int)E_ENEMY_TYPE.FORTRESS)
        {
            if (m_ef_expolsion == null)
            {
                m_ef_expolsion = Instantiate(Resources.Load("effect/ef_m009_uav_idle"), Vector3.zero, Quaternion.identity) as GameObject;
            }
            m_ef_expolsion.SetActive(false);
            m_ef_expolsion.transform.SetParent(m_hitPoint.transform);
            m_ef_expolsion.transform.localPosition = Vector3.zero;
            m_ef_expolsion.transform.localScale = Vector3.one;
        }
        else
        {
            if (enemy_type == (int)E_ENEMY_TYPE.COWBOY)
            {
                SetCowBoyWeaponPos();
            }
            // Ground types start with the navigation agent off. Stop also turns it off on death,
            // and code outside this class turns it back on.
            m_navMeshAgent.enabled = false;

            if (enemy_type == (int)E_ENEMY_TYPE.TANK || enemy_type == (int)E_ENEMY_TYPE.FORT)
            {
                // Restores the normal tint, because BasicDead tints tanks black one second after
                // death and the model may be reused.
                SetTankDeadState(Color.white);
            }
        }

        if (m_namep)
        {
            m_namep.gameObject.SetActive(true);
            vp_TargetEvent<EnemyModel>.Send(m_namep, EventName.ENEMY_NAME_CREATE, this, vp_TargetEventOptions.DontRequireReceiver);
        }

        if (m_shooter)
        {
            m_shooter.ShowEffect(1);
        }

        //添加复活操作 2015-11-24
        vp_TargetEvent.Send(gameObject, EventName.RESURGENCE, vp_TargetEventOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Moves and tilts the parent of the laser owner, which is the gunfire effect root under the
    /// hand, into the pose used by the COWBOY type.
    /// </summary>
    void SetCowBoyWeaponPos()
    {
        Transform wpParent = m_laserOwner.transform.parent;
        wpParent.localPosition = new Vector3(0, -1.11f, 0.81f);
        wpParent.localRotation = Quaternion.Euler(new Vector3(47.2f, 0, 0));
    }

    /// <summary>
    /// Multipliers for the lazy defense getters. They start at 1 and are replaced from the defense
    /// table in InitEnemyData.
    /// </summary>
    float def_head = 1;

    float def_body = 1;

    float def_limbs = 1;

    //初始化敌人数据
    void InitEnemyData()
    {

        enemy_model = enemy.Instance().getById(enemy_ID, "enemy_model");

        enemy_type = enemy.Instance().getIntById(enemy_ID, "enemy_type");

        enemy_name = enemy.Instance().getById(enemy_ID, "enemy_name");

        enemy_LV = enemy.Instance().getById(enemy_ID, "enemy_LV");

        enemy_HP = enemy.Instance().getFloatById(enemy_ID, "enemy_HP");

        enemy_def = enemy.Instance().getFloatById(enemy_ID, "enemy_def");

        // Each spawn starts at full HP. This sets the field directly, so no HP change event goes
        // out here.
        enemy_CurrentHp = enemy_HP;

        enemy_speed = enemy.Instance().getFloatById(enemy_ID, "enemy_speed");

        enemy_atk = enemy.Instance().getFloatById(enemy_ID, "enemy_atk");

        enemyAI_ID = enemy.Instance().getById(enemy_ID, "enemyAI_ID");

        Enemy_HitRate = enemy.Instance().getFloatById(enemy_ID, "hit_probability") ;

        aim_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_lowerlimit");

        aim_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_upperlimit");

        aim_reload = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_reload");

        aim_move = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_move");

        reload_yes = enemyAI.Instance().getFloatById(enemyAI_ID, "reload_yes");

        reload_no = enemyAI.Instance().getFloatById(enemyAI_ID, "reload_no");

        shot_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_lowerlimit");

        shot_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_upperlimit");

        shot_stay = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_stay");

        shot_move = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_move");

        shot_fire = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_fire");

        shot_other = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_other");

        gap_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "gap_lowerlimit");

        gap_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "gap_upperlimit");

        aim_crouch = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_crouch");

        shot_crouch = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_crouch");

        aim_delay_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_delay_lowerlimit");

        aim_delay_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_delay_upperlimit");

        idle_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "idle_lowerlimit");

        idle_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "idle_upperlimit");

        move_idle = enemyAI.Instance().getFloatById(enemyAI_ID, "move_idle");

        aim_idle = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_idle");

        hurt_dodge = enemyAI.Instance().getFloatById(enemyAI_ID, "hurt_dodge");

        atk_distance = enemyAI.Instance().getFloatById(enemyAI_ID, "atk_distance");

        // All three body-part coefficients come from the fixed defense row "1", not from a
        // per-enemy id.
        def_head = defense.Instance().getFloatById("1", "def_head");

        def_body = defense.Instance().getFloatById("1", "def_body");

        def_limbs = defense.Instance().getFloatById("1", "def_limbs");

        wpn_all_ID = enemy.Instance().getById(enemy_ID, "wpn_all_ID");

        m_weaponData = new WeaponData();
        m_weaponData.LoadDataById(wpn_all_ID);

        string itemID = enemy.Instance().getById(enemy_ID, "item_ID");

        item_power = enemy.Instance().getFloatById(enemy_ID, "item_power");

        m_itemData = new ItemUseData();
        m_itemData.LoadDataById(itemID);

        // Scales the item damage range by item_power. For example, a range of 10 to 20 with power
        // 1.5 becomes 15 to 30.
        m_itemData.Item_damage_lower = (ObscuredFloat)((float)m_itemData.Item_damage_lower * (float)item_power);
        m_itemData.Item_damage_upper = (ObscuredFloat)((float)m_itemData.Item_damage_upper * (float)item_power);

        // Lets other components on this object read further per-enemy data once this model's
        // fields are filled.
        vp_TargetEvent<EnemyModel>.Send(this.gameObject, EventName.SET_ENEMY_OTHER_DATA, this, vp_TargetEventOptions.DontRequireReceiver);
    }

    public bool m_isUpdate;
    public float m_allTime;

    // 设置敌人AI
    public void SetEnemyBehavior()
    {
        // Assigns the cached tree for this enemy_type, then enables and disables it, which leaves
        // the tree assigned but not running.
        BehaviorTree bt = GetComponent<BehaviorTree>();
        bt.ExternalBehavior = (ExternalBehavior)AIBehaviorTreeCache.Instance.Get(enemy_type);
        bt.EnableBehavior();
        bt.DisableBehavior();
    }

    // 添加武器
    void CreateWeapon()
    {
        // The weapon model is skipped when its name is null, "-1" or empty. A missing resource is
        // logged and does not stop the laser and shooter setup that follows.
        if (m_rhand)
        {
            if (this.WeaponData.wpn_model != null && this.WeaponData.wpn_model != "-1" && this.WeaponData.wpn_model != string.Empty)
            {
                Object modelObj = Resources.Load("items/" + this.WeaponData.wpn_model);
                if (modelObj == null)
                {
                    Logger.LogError("Resources Can not find items/" + this.WeaponData.wpn_model);
                }
                else
                {
                    GameObject model_obj = Instantiate(modelObj) as GameObject;
                    model_obj.transform.parent = m_rhand.transform;
                    model_obj.transform.localScale = Vector3.one;
                    model_obj.transform.localPosition = Vector3.zero;
                    model_obj.transform.localRotation = Quaternion.identity;
                    // For these types the loaded weapon model is created and attached but kept
                    // hidden.
                    if (enemy_type == (int)E_ENEMY_TYPE.UAV ||
                        enemy_type == (int)E_ENEMY_TYPE.COWBOY ||
                        enemy_type == (int)E_ENEMY_TYPE.ZOMBIE_THROW ||
                        enemy_type == (int)E_ENEMY_TYPE.GOLDENENEMY ||
                        enemy_type == (int)E_ENEMY_TYPE.TANK ||
                        enemy_type == (int)E_ENEMY_TYPE.HELICOPTER)
                    {
                        model_obj.SetActive(false);
                    }
                }
            }
            CreateLaser();
            // Needs m_shooter from the gunfire effect made in Awake. The shooter reads its weapon
            // settings from this model.
            m_shooter.SetWeaponData(this);
            if (enemy_type == (int)E_ENEMY_TYPE.RPG || enemy_type == (int)E_ENEMY_TYPE.COWBOY)
            {
                m_rpgGun.gameObject.SetActive(true);
            }
        }
    }

    // 创建瞄准镜
    void CreateLaser()
    {
        // SNIPE and RPG enemies have wpn_type set to 2 before the laser is built, whatever the
        // weapon table says.
        switch (enemy_type)
        {
            case (int)E_ENEMY_TYPE.SNIPE:
            case (int)E_ENEMY_TYPE.RPG:
                this.WeaponData.wpn_type = 2;
                break;
        }
        this.WeaponData.CreateLaser(this.gameObject, m_laserOwner.transform);
        m_laserOwner.SetLaserScope();
    }

    // 创建告警预警
    void CreateAlert()
    {
        // SNIPE, BOSSSHOOTER and UAV share one warning prefab, RPG uses another, and every other
        // type gets none. Each effect sits on the first body point and stays hidden until
        // PlayAlert.
        if (enemy_type == (int)E_ENEMY_TYPE.SNIPE
            || enemy_type == (int)E_ENEMY_TYPE.BOSSSHOOTER || enemy_type == (int)E_ENEMY_TYPE.UAV
           )
        {
            GameObject effect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.DIREN_YUJING_HONG, m_laserOwner.transform.position, m_laserOwner.transform.rotation);

            effect.transform.SetParent(this.BodyPoint[0].gameObject.transform);
            effect.SetActive(false);
            m_firealert = effect.transform;
        }
        else if (enemy_type == (int)E_ENEMY_TYPE.RPG)
        {
            GameObject effect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.DIREN_YUJING_HUANG, m_laserOwner.transform.position, m_laserOwner.transform.rotation);
            effect.transform.SetParent(this.BodyPoint[0].gameObject.transform);
            effect.SetActive(false);
            m_firealert = effect.transform;
        }
    }

    public void PlayAlert()
    {
        // These six types send the global RPGALERT event. All of them except COWBOY and TANK also
        // play the "fight_rpg_waring" sound.
        if (enemy_type == (int)E_ENEMY_TYPE.RPG
            || enemy_type == (int)E_ENEMY_TYPE.UAV
            || enemy_type == (int)E_ENEMY_TYPE.COWBOY
            || enemy_type == (int)E_ENEMY_TYPE.TANK
            || enemy_type == (int)E_ENEMY_TYPE.HELICOPTER
            || enemy_type == (int)E_ENEMY_TYPE.FORT)
        {
            if (enemy_type != (int)E_ENEMY_TYPE.COWBOY && enemy_type != (int)E_ENEMY_TYPE.TANK)
            {
                AudioMusicManager.Play3DEffectByID("fight_rpg_waring", audio, false);
            }
            vp_GlobalEvent.Send(EventName.RPGALERT);
        }

        // Only types given an effect by CreateAlert show and play it here.
        if (m_firealert)
        {
            m_firealert.gameObject.SetActive(true);
            m_firealert.GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// Looks up any column of this enemy's AI row by name, for values not copied into fields.
    /// </summary>
    public float GetAiFloatValue(string key)
    {
        float v = enemyAI.Instance().getFloatById(enemyAI_ID, key);
        return v;
    }

    public string GetAiStrValue(string key)
    {
        string v = enemyAI.Instance().getById(enemyAI_ID, key);
        return v;
    }

    public int GetItemValue()
    {
        int itemId = enemy.Instance().getIntById(enemy_ID, "item_ID");
        return itemId;
    }

    /// <summary>
    /// A table value of -1 is turned into 0, so callers always get a usable number.
    /// </summary>
    public float GetSkillFloatValue(string id, string param)
    {
        float v = boss_skill.Instance().getFloatById(id, param);
        if (v == -1)
        {
            v = 0;
        }

        return v;
    }

    //////////////////////////////////////////////////////////////////////////
    // 死亡处理
    public void Stop()//停止动作
    {
        // Flying and fixed types keep their navigation agent as it is. ZOMBIE_BOMB keeps its
        // animator running. The default branch stops both for ordinary enemies.
        switch (enemy_type)
        {
            case (int)E_ENEMY_TYPE.UAV:
            case (int)E_ENEMY_TYPE.HELICOPTER:
            case (int)E_ENEMY_TYPE.FORT:
            case (int)E_ENEMY_TYPE.FORTRESS:
                m_animator.enabled = false;
                m_loaded = false;
                break;
            case (int)E_ENEMY_TYPE.ZOMBIE_BOMB:
                m_navMeshAgent.enabled = false;
                break;
            default:
                m_navMeshAgent.enabled = false;
                m_animator.enabled = false;
                m_loaded = false;
                break;
        }
    }

    /// <summary>
    /// Sends the global ENEMYDEAD event first. The killed flag is true only for ZOMBIE_BOMB, so
    /// only that type can get the killed-death sounds in BasicDead.
    /// </summary>
    public void SelfDead()//kill自己
    {
        vp_GlobalEvent<EnemyModel>.Send(EventName.ENEMYDEAD, this);
        bool killed = false;
        if (this.enemy_type == (int)E_ENEMY_TYPE.ZOMBIE_BOMB)
        {
            killed = true;
        }
        this.BasicDead(killed);
    }

    public void RemoveSelf()
    {
        // The 4 second delay matches the one BasicDead uses before Disappear.
        TimerUtil.In(4f, Disappear);
    }

    /// <summary>
    /// The flag only chooses the sounds. Golden levels play the Goldman hit sound, other levels
    /// play a death voice unless the enemy is a TANK.
    /// </summary>
    public void BasicDead(bool killed = true)
    {
        Stop();
        if (killed && GlobalLevelData.Instance.IsGolden())
            AudioMusicManager.PlayEffectByID(AudioID.fieldAudios.Goldman_Hit_01.ToString(), audio, 0f, false, false); //play AudioID.fieldAudios.Goldman_Hit_01
        if (killed && !GlobalLevelData.Instance.IsGolden() && enemy_type != (int)EnemyModel.E_ENEMY_TYPE.TANK)
        {
            PlayDeadVoice();
        }
        // The two guide events are scheduled 0.05 seconds apart, so "EnemyDie" with "all" goes out
        // before the one with this enemy's guideId.
        TimerUtil.In(0.1f, SendGuidEvent);
        TimerUtil.In(0.15f, DelaySendDeadGuide);

        //坦克特殊处理
        if (enemy_type != (int)EnemyModel.E_ENEMY_TYPE.TANK && enemy_type != (int)E_ENEMY_TYPE.FORT && (int)E_ENEMY_TYPE.FORTRESS != enemy_type)
        {
            // Releases the ragdoll so the bodies fall under physics and can take the forces
            // applied in Dead.
            for (int i = 0; i < m_rigibodys.Length; i++)
            {
                Rigidbody r = m_rigibodys[i];
                r.isKinematic = false;
            }
        }
        else
        {
            // Tanks, forts and fortresses get an explosion instead of a ragdoll. FORTRESS moves it
            // 5.45 units back on z, scales it 4 times and sends PVP_SHOW_TREASURYDESTROY. The
            // others tint black after 1 second. The effect is removed after 2 seconds in every
            // case.
            GameObject effect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.RPG_BOMB);
            effect.transform.rotation = this.transform.rotation;
            effect.transform.localRotation = Quaternion.Euler(270, 0, 0);

            if ((int)E_ENEMY_TYPE.FORTRESS == enemy_type)
            {
                effect.transform.position = this.transform.position - new Vector3(0, 0, 5.45f);
                effect.transform.localScale = new Vector3(4, 4, 4);
                vp_TargetEvent.Send(this, EventName.PVP_SHOW_TREASURYDESTROY, vp_TargetEventOptions.DontRequireReceiver);
            }
            else
            {
                effect.transform.position = this.transform.position;
                TimerUtil.In(1.0f, SetTankDeadState, Color.black);
            }
            TimerUtil.In(2.0f, Disapear, effect);
        }

        // Frees this enemy's claimed destination in the shared behavior-tree list so other agents
        // can pick that point.
        SharedVec3List nextTargetList = BehaviorDesigner.Runtime.GlobalVariables.Instance.GetVariable("m_allNextTarget") as SharedVec3List;
        nextTargetList.Value.Remove(this.NextTarget);

        // The UAV hides its animated body, detaches the explosion so it stays where the UAV was,
        // and pauses tweens on its transform.
        if (enemy_type == (int)E_ENEMY_TYPE.UAV)
        {
            this.Animator.gameObject.SetActive(false);
            m_ef_expolsion.transform.parent = null;
            m_ef_expolsion.SetActive(true);
            this.transform.DOPause();
        }
        // FORT and FORTRESS are not scheduled to disappear here, so they stay in the scene.
        if (enemy_type != (int)E_ENEMY_TYPE.FORT && enemy_type != (int)E_ENEMY_TYPE.FORTRESS)
            TimerUtil.In(4f, Disappear);


        vp_TargetEvent<EnemyModel>.Send(this, EventName.ENEMYDEAD, this, vp_TargetEventOptions.DontRequireReceiver);

        BehaviorUtil.DeadHand(this);
    }

    /// <summary>
    /// The timer passes its argument as object, so this casts it back to the effect GameObject
    /// before handing it to ResoucesLoading.Remove.
    /// </summary>
    void Disapear(object bom)
    {
        GameObject bom_obj = (GameObject)bom;
        ResoucesLoading.Instance.Remove(bom_obj.transform);
    }

    /// <summary>
    /// Takes object so it can serve both as a direct call with a Color and as a timer callback with
    /// Color.black. Each mesh and skinned mesh material color is set.
    /// </summary>
    internal void SetTankDeadState(object color)
    {
        MeshRenderer[] meshrenders = this.gameObject.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < meshrenders.Length; i++)
        {
            if (meshrenders[i] != null)
            {
                meshrenders[i].material.color = (Color)color;
            }
        }
        SkinnedMeshRenderer[] skinrenders = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < skinrenders.Length; i++)
        {
            if (skinrenders[i] != null)
            {
                skinrenders[i].material.color = (Color)color;
            }
        }
    }

    /// <summary>
    /// A ZOMBIE_BOMB does not die here. It switches its AI state to Escape and returns, skipping
    /// BasicDead and the kill notifications in PlayerKilledHand.
    /// </summary>
    public void Dead(int iscrit, DamageInfo damage)
    {
        if (m_namep != null)
        {
            m_namep.gameObject.SetActive(false);
        }
        ActiveEffect(false);
        if (enemy_type == (int)E_ENEMY_TYPE.ZOMBIE_BOMB)
        {
            BehaviorTree.SetVariableValue("m_aiState", (int)AIState.Escape);
            return;
        }
        else
        {
            BasicDead();
            // A head hit throws every body part with an explosion of force 1000, centred on the
            // attacking item, with radius 10 and upward modifier 3. This needs damage.AttackItem
            // to be set.
            if (iscrit == (int)DamageInfo.FireState.Head)
            {
                for (int i = 0; i < m_bodys.Length; i++)
                {
                    Rigidbody r = m_bodys[i].rigidbody;
                    if (r == null)
                    {
                        continue;
                    }
                    r.AddExplosionForce(1000, damage.AttackItem.transform.position, 10, 3);
                }
            }
            else if (iscrit < (int)DamageInfo.FireState.Head)
            {
                for (int i = 0; i < m_bodys.Length; i++)
                {
                    Rigidbody r = m_bodys[i].rigidbody;
                    if (r == null)
                    {
                        continue;
                    }

                    PlayerData pData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
                    ObscuredInt wpn_type = pData.WeaponData.wpn_type;
                    float weight = 1f;
                    float high = 1f;
                    // The player's weapon type scales the push. Snipe uses weight 2.5 and lift
                    // 1.5, and every other type uses 1.
                    if ((int)wpn_type == (int)WeaponData.E_WPN_TYPE.Rifle)
                    {
                        weight = 1f;
                        high = 1f;
                    }
                    else if ((int)wpn_type == (int)WeaponData.E_WPN_TYPE.Snipe)
                    {
                        weight = 2.5f;
                        high = 1.5f;
                    }
                    else if ((int)wpn_type == (int)WeaponData.E_WPN_TYPE.Machi)
                    {
                        weight = 1f;
                        high = 1f;
                    }
                    else if ((int)wpn_type == (int)WeaponData.E_WPN_TYPE.Gun)
                    {
                        weight = 1f;
                        high = 1f;
                    }

                    Vector3 force = Vector3.zero;

                    Vector3 diff = damage.Hit.hit_pos - Camera.main.transform.position;

                    Vector3 normalize = diff.normalized;
                    // The horizontal force is the direction times the base times weight, and then
                    // y is replaced, not added. For a Snipe limb hit, the direction is scaled by
                    // 6*2.5 = 15 and y becomes 3*1.5 = 4.5. WeakSpot uses 8 and 4, and any other
                    // value uses 5 and 2.
                    if (iscrit == (int)DamageInfo.FireState.Limb)
                    {
                        force = normalize * 6 * weight;
                        force.y = 3 * high;
                    }
                    else if (iscrit == (int)DamageInfo.FireState.WeakSpot)
                    {
                        force = normalize * 8 * weight;
                        force.y = 4 * high;
                    }
                    else
                    {
                        force = normalize * 5 * weight;
                        force.y = 2 * high;
                    }

                    r.AddForce(force, ForceMode.Impulse);
                }
            }
        }

        // The ZOMBIE_BOMB branch returns early, so it never reaches this call.
        PlayerKilledHand(iscrit, damage);
    }

    /// <summary>
    /// Puts the model back into a reusable state. The ragdoll goes kinematic, the object is parked
    /// at -255 on every axis, and the animated body is hidden. The HELICOPTER type also has its
    /// child pose reset.
    /// </summary>
    public void Disappear()
    {
        for (int i = 0; i < m_rigibodys.Length; i++)
        {
            Rigidbody r = m_rigibodys[i];
            if (r != null)
            {
                r.isKinematic = true;
            }
        }
        if (transform)
            transform.position = Vector3.one * -255;
        if (m_animator)
        {
            m_animator.gameObject.SetActive(false);
            m_animator.cullingMode = AnimatorCullingMode.BasedOnRenderers;
        }
        if (enemy_type == (int)E_ENEMY_TYPE.HELICOPTER)
        {
            Transform helicopter = transform.FindChild("helicopter/zhongxin");
            helicopter.localPosition = new Vector3(0, -0.19f, 0);
            helicopter.localEulerAngles = new Vector3(6.83f, 0, 0);
        }
        if (m_firealert)
        {
            ResoucesLoading.Instance.Remove(m_firealert.transform);
        }
        // Back to the cache, for the next spawn of its kind.
        ResoucesLoading.Instance.AddModelCache(this);
    }

    /// <summary>
    /// Only player, partner, oil, player-explosion and buff damage count as a kill. These send the
    /// show and dead events, add to the kill statistic and ask for a drop. Other damage types kill
    /// the enemy with no reward events.
    /// </summary>
    void PlayerKilledHand(int iscrit, DamageInfo damage)
    {
        DamageInfo.DamageType type = damage.Type;
        if (type == DamageInfo.DamageType.OilExplosion
            || type == DamageInfo.DamageType.PlayerBullet
            || type == DamageInfo.DamageType.PartnerBullet
            || type == DamageInfo.DamageType.PlayerExplosion
            || type == DamageInfo.DamageType.BuffDamage)
        {
            int isGuideAdd = 0;
            // isGuideAdd is 1 when the hit object carries a HitPoint and sits on the Enemy layer,
            // and 0 otherwise.
            if (damage.Hit.hit.GetComponent<HitPoint>() != null && damage.Hit.hit.gameObject.layer == Layers.Enemy)//guideSystem死亡时间倒计时修正
                isGuideAdd = 1;
            vp_GlobalEvent<EnemyModel, int>.Send(EventName.ENEMYDEAD_SHOW, this, isGuideAdd);
            vp_GlobalEvent<EnemyModel>.Send(EventName.ENEMYDEAD, this);
            GameStatistics.addKillEnemyCount(1);

            vp_TargetEvent<int, DamageInfo>.Send(
                this,
                EventName.NOTIFY_DROP,
                iscrit,
                damage,
                vp_TargetEventOptions.DontRequireReceiver);
        }
    }

    void PlayDeadVoice()
    {
        // Death voices are skipped while time runs at under half speed.
        if (Time.timeScale < 0.5f)
        {
            return;
        }

        if (enemy_type == (int)E_ENEMY_TYPE.CURE)
        {
            // Random.Range with int bounds leaves out the upper bound, so ran is 1 or 2 and each
            // clip has an even chance.
            int ran = Random.Range(1, 3);
            if (ran <= 1)
            {
                AudioMusicManager.Play3DEffectByID(AudioID.fieldAudios.player_femaledie1.ToString(), this.m_Audio, false);
            }
            else
            {
                AudioMusicManager.Play3DEffectByID(AudioID.fieldAudios.player_femaledie2.ToString(), this.m_Audio, false);
            }
        }
        else if (enemy_type == (int)E_ENEMY_TYPE.KINGSHIELD)
        {
            AudioMusicManager.Play3DEffectByID(AudioID.fieldAudios.BOSS_dw_die.ToString(), m_Audio, false);
        }
        else
        {
            int ran = Random.Range(1, 3);
            if (ran <= 1)
            {
                AudioMusicManager.Play3DEffectByID(AudioID.fieldAudios.player_die1.ToString(), this.m_Audio, false);
            }
            else
            {
                AudioMusicManager.Play3DEffectByID(AudioID.fieldAudios.player_die2.ToString(), this.m_Audio, false);
            }
        }
    }

    private void DelaySendDeadGuide()
    {
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnemyDie", guideId);
    }

    public void guideStart()
    {
        // int.Parse throws a FormatException if Killed is not a whole-number string. The default
        // "-1" sends -1.
        vp_GlobalEvent<int>.Send("GUIDE_START", int.Parse(Killed));
    }

    private void SendGuidEvent()
    {
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnemyDie", "all");
    }


    /// <summary>
    /// Needs m_shooter, which exists only when Awake found a RightHand.
    /// </summary>
    public void Attack()
    {
        m_shooter.Fire();
    }


    /// <summary>
    /// ZOMBIE_BOSS1 appears in both this set and IsZombie, so it counts as a boss and a zombie.
    /// </summary>
    public bool IsBoss()
    {
        EnemyModel curEnemy = this;
        bool bossFlag = (curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.BOSSSHOOTER
                      || curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.COWBOY
                      || curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.KINGSHIELD
                      || curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1
                      || curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.TANK
                      || curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.HELICOPTER
                      || curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.FORTRESS);
        return bossFlag;
    }

    public bool IsZombie()
    {
        EnemyModel curEnemy = this;
        bool zombieFlag = (curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOMB
                        || curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_BOSS1
                        || curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_NF1
                        || curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_NM1
                        || curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_SHEILD
                        || curEnemy.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.ZOMBIE_THROW);
        return zombieFlag;
    }

    /// <summary>
    /// Picks the hit effect by type: UAV first, then any zombie, then the common enemy effect. The
    /// effect is parented to the hit transform, registered with DecalManager, and the hit
    /// transform's renderer is hidden.
    /// </summary>
    public void HitEffect(Transform hit)
    {
        if (enemy_type == (int)EnemyModel.E_ENEMY_TYPE.UAV)
        {
            GameObject HitEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_UAVHURT, hit.position, hit.rotation);
            HitEffect.transform.parent = hit;
            DecalManager.Instance.AddEffect(HitEffect);
        }
        else if (this.IsZombie())
        {
            GameObject HitEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_JIANGSHI, hit.position, hit.rotation);
            HitEffect.transform.parent = hit;
            DecalManager.Instance.AddEffect(HitEffect);
        }
        else
        {
            GameObject HitEffect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_DIREN, hit.position, hit.rotation);
            HitEffect.transform.parent = hit;
            DecalManager.Instance.AddEffect(HitEffect);
        }
        hit.renderer.enabled = false;
    }

    /// <summary>
    /// enemy_type holds these values as a plain int read from the enemy table, so every comparison
    /// casts the enum to int.
    /// </summary>
    public enum E_ENEMY_TYPE
    {
        NORMAL = 1,		// 普通敌人
        CURE = 2,		// 回血
        SNIPE = 3,		// 狙击手
        GRENADE = 4,	// 手持榴弹
        MACHI = 5,		// 手持机关枪
        RPG = 6,			// 手持火箭炮
        BUST = 7,		// 防爆盾
        PEOPLE = 8,		//人质
        ESCAPEENMEY = 9,//逃跑人质
        FLEEPEOPLE = 10, //逃跑人质
        SURRENDERPEOPLE = 11,//投降人质
        KIDNAP = 12,		//绑架
        KINGSHIELD = 13,	//黄金男
        COWBOY = 14,//牛仔
        BOSSSHOOTER = 15,//上司射手，红色
        UAV = 16,//侦察机
        CANNON = 17,//加农炮
        ZOMBIE_NM1 = 18,		//僵尸普男
        ZOMBIE_NF1 = 19,		//僵尸普女
        ZOMBIE_BOMB = 20,		//僵尸炸弹人
        ZOMBIE_SHEILD = 21,		//僵尸防爆男
        ZOMBIE_BOSS1 = 22,		//僵尸硬核大BOSS
        ZOMBIE_THROW = 23,		//僵尸砸瓦工
        GOLDENENEMY = 24,		//人民币
        TANK = 25,		//坦克
        HELICOPTER = 26,//直升飞机
        FORT = 27,//堡垒
        FORTRESS = 28,//上古堡垒
        ESCAPCOMMON = 91,
    }

    /// <summary>
    /// Created once by SetData for flying and fixed types and reused across spawns. BasicDead
    /// detaches it and shows it for the UAV.
    /// </summary>
    GameObject m_ef_expolsion;
}
