/*
 * Keeps the player's runtime combat state: hero stats, the current weapon, three usable item slots
 * plus a battle-buff item, HP, shield, experience and skill info. Awake registers global events
 * and caches child components. Before Start runs, one initAll overload must run: it builds
 * HeroData from the first weapon entry with LoadPlayerData, loads the weapon with LoadWeapenData
 * (which also applies the battle buff), and creates the item slots scaled by item power. Drone and
 * perk buffs either change HeroData directly or build up blood and defense multipliers.
 * RaiseBloodAndDefense applies those multipliers. HP changes go through the Hero_CurHP setter,
 * which drives hurt events and the low-HP heartbeat.
 */
using UnityEngine;
using LogSystem;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerData : MonoBehaviour
{
    // Weapon kinds of the "only this weapon" missions; the numbers are the weapons' wpn_type.
    public enum PlayerWeaponType
    {
        Pistol = 1,
        Automatic = 2,
        MachineGun = 3,
    }

    /// <summary>
    /// Replaced with a new instance on every LoadPlayerData, which is what lets LoadWeapenData see
    /// a fresh hero and apply the battle buff again.
    /// </summary>
    private HeroData m_heroData;     
    public GameDefine.P_RoleData P_playerdata;
    public GameDefine.P_WeaponData[] P_weapondata;
    private HeroWeaponData m_weaponData;     // 武器数据

    private ItemUseData m_itemData1;                // 道具1数据
    private ItemUseData m_itemData2;                // 道具2数据
    private ItemUseData m_itemData3;                // 道具3数据
    private ItemUseData m_itemData4;                // 道具4数据

    public ObscuredInt m_PlayerRoleID;

    public ObscuredInt hero_CurLevel;
    /// <summary>
    /// Changing this field directly skips the setter's state check, hurt event and low-HP effects;
    /// only initAll and ResurgenceInit write it this way.
    /// </summary>
    private ObscuredInt hero_CurHP;
    public ObscuredInt hero_CurShield;
    /// <summary>
    /// Fractional HP and defense multipliers built up by drone passives and perks;
    /// RaiseBloodAndDefense applies them as (1 + buff). Only the parameterless initAll resets them.
    /// </summary>
    private ObscuredFloat m_bloodBuff;
    private ObscuredFloat m_defenseBuff;
    private HeroData m_battlebuffHeroData;          // hero data the battle buff was applied to
    public ObscuredInt hero_CurEXP;
    public ObscuredInt hero_Damage;

    public Vector3 m_cureentOrAngles;
    public bool m_IsFirst;

    public Vector3 m_TargetPos;                    // 移动目标位置
    public Vector3 m_TarAngle;
    public bool m_ShouldStop;

    private HitPoint m_hitPoint;
    private BodyPoint m_bodyPoint;
    private LaserOwer m_laserOwer;
    private PlayerRootController m_rootCtl;
    public GameDefine.RoleActionType m_actionState;

    public RightHand m_rightHand;
    public MuzzleFireOwer m_GunFirePoint;
    public SkillInfo m_skillinfo;
    public HeroData HeroData1
    {
        get { return m_heroData; }
        set { m_heroData = value; }
    }

    public HeroWeaponData WeaponData
    {
        get { return m_weaponData; }
        set { m_weaponData = value; }
    }

    public ItemUseData ItemData1
    {
        get { return m_itemData1; }
        set { m_itemData1 = value; }
    }

    public ItemUseData ItemData2
    {
        get { return m_itemData2; }
        set { m_itemData2 = value; }
    }

    public ItemUseData ItemData3
    {
        get { return m_itemData3; }
        set { m_itemData3 = value; }
    }

    public ItemUseData ItemData4
    {
        get { return m_itemData4; }
        set { m_itemData4 = value; }
    }
    public ObscuredInt Hero_CurHP
    {
        get { return hero_CurHP; }
        // Ignores every write while the game state is god or dead. A lower value sends
        // PLAYER_HURT. With total HP 1000, any value at or below 300 starts the looping heartbeat
        // and the UI effect, and anything above stops both.
        set
        {
            if (PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_God || PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Dead)
            {
                return;
            }
            if (value < hero_CurHP)
            {
                //受击抖动事件
                vp_GlobalEvent.Send(EventName.PLAYER_HURT);
            }

            hero_CurHP = value;
            if (hero_CurHP <= HeroData1.hero_total_HP * 0.3)
            {
                // The heartbeat starts only if it isn't already playing and the game isn't over,
                // so repeated hits below the threshold don't restart it.
                if (!AudioMusicManager.CheckIsPlayingEffect("fight_heart") && !PlayerDataManager.GetInstance().m_IsGameOver)
                {
                    if (!audio.loop)
                    {
                        audio.loop = true;
                    }
                        AudioMusicManager.PlayEffectByID("fight_heart", audio, 0f, true, false);
                }
                vp_GlobalEvent<bool>.Send(EventName.UIHPEFEECT, true);
            }
            else
            {
                AudioMusicManager.StopEffectByID("fight_heart");
                vp_GlobalEvent<bool>.Send(EventName.UIHPEFEECT, false); //关闭ui
            }
        }
    }
    
    public HitPoint HitPoint
    {
        get { return m_hitPoint; }
        set { m_hitPoint = value; }
    }

    public BodyPoint BodyPoint
    {
        get { return m_bodyPoint; }
        set { m_bodyPoint = value; }
    }

    public LaserOwer LaserOwer
    {
        get { return m_laserOwer; }
        set { m_laserOwer = value; }
    }

    public PlayerRootController PlayerRoot
    {
        get { return m_rootCtl; }
        set { m_rootCtl = value; }
    }
   
    /// <summary>
    /// Caches the child hit, body, laser, hand and muzzle components; events are registered here
    /// and unregistered in OnDestroy.
    /// </summary>
    private void Awake()
    {
        RegisterAllEvent();
        m_PlayerRoleID = 0;
        m_hitPoint = this.GetComponentInChildren<HitPoint>();
        m_bodyPoint = this.GetComponentInChildren<BodyPoint>();
        m_laserOwer = this.GetComponentInChildren<LaserOwer>();
        m_rightHand = this.GetComponentInChildren<RightHand>();
        m_GunFirePoint = this.GetComponentInChildren<MuzzleFireOwer>();
    }
    private void Start()
    {
        // Registers each child collider's GameObject in ColliderCache against this player's
        // GameObject.
        Collider[] colliders = GetComponentsInChildren<Collider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            ColliderCache.Instance.Add(colliders[i].gameObject, this.gameObject);
        }
        // m_weaponData must already exist here, so initAll or the WeaponData setter has to run
        // before Start.
        if (m_weaponData.skillID > 0)
        {
            m_skillinfo = SkillManager.GetInstance().GetSkillInfoByID(m_weaponData.skillID, m_weaponData.skillLevel);
        }
        PlayerRoot = GetComponentInParent<PlayerRootController>();
    }
    /// <summary>
    /// 初始化武器对象
    /// </summary>
    private void InitWeapon()
    {
        // Creates the weapon's laser under the LaserOwer child transform, and logs a warning
        // instead when the slot or the weapon data is missing.
        if (m_laserOwer != null)
        {
          
            Transform slot = m_laserOwer.transform;
            if(WeaponData != null)
                WeaponData.CreateLaser(this.gameObject, slot);
            else
                LogSystem.Logger.LogWarning("WeaponData is null when create laser!");
        }
        else
        {
            LogSystem.Logger.LogWarning("slot is null");
        }
    }

    void OnDestroy()
    {
        UnRegisterAllEvent();
    }


    /// <summary>
    /// Requires P_weapondata and P_playerdata to be set beforehand, since LoadPlayerData reads
    /// them. Current HP starts at full total HP, and shield, damage, exp and the buff multipliers
    /// are reset.
    /// </summary>
    public void initAll()
    {
        LoadPlayerData();//初始化随机数据
        LoadWeapenData();
        m_IsFirst = false;
        hero_CurHP = this.HeroData1.hero_total_HP;//获取buff后的最大生命值
        // These IDs are written after LoadWeapenData, so the loaded weapon comes from
        // P_weapondata[0] and the manager's IDs take effect on the next weapon load.
        this.HeroData1.hero_cur_weaponID = PlayerDataManager.GetInstance().P_weaponData[0].m_weaponID;
        this.HeroData1.hero_Unique_weaponID = PlayerDataManager.GetInstance().P_weaponData[0].m_UniqueID;
        hero_CurEXP = 0;
        hero_Damage = 0;
        hero_CurShield = 0;
        m_bloodBuff = 0;
        m_defenseBuff = 0;

        //手雷
        m_itemData1 = new ItemUseData();

        m_itemData1.LoadDataById(GameDefine.GetItemId(GameDefine.itemIDs.E_Grenades));

        // Each item's factor starts from the value LoadDataById gives it, then gains the hero's
        // total item power.
        this.ItemData1.AddFactor += (float)this.HeroData1.hero_total_item_power;

        //RPG
        m_itemData2 = new ItemUseData();

        m_itemData2.LoadDataById(GameDefine.GetItemId(GameDefine.itemIDs.E_RPG));

        this.ItemData2.AddFactor += (float)this.HeroData1.hero_total_item_power;
       
        //补血道具
        m_itemData3 = new ItemUseData();

        m_itemData3.LoadDataById(GameDefine.GetItemId(GameDefine.itemIDs.E_Cure));

        this.ItemData3.AddFactor += (float)this.HeroData1.hero_total_item_power;
    }

    /// <summary>
    /// Adds the same amount to all three item slots; slot 4, the battle-buff item, is not touched.
    /// </summary>
    public void AddItemBuff(float _buffValue)
    {
        ItemData1.AddFactor += _buffValue;
        ItemData2.AddFactor += _buffValue;
        ItemData3.AddFactor += _buffValue;
    }
   
    /// <summary>
    /// Restores full HP on revive by writing the field directly, so no hurt event is sent and the
    /// heartbeat isn't checked, then sends the new total to the HP bar.
    /// </summary>
    public void ResurgenceInit()
    {
        m_IsFirst = false;
        hero_CurHP = this.HeroData1.hero_total_HP;//获取buff后的最大生命值
        if (hero_CurHP < 0)
        {
            LogSystem.Logger.LogWarning("HP == 0");
        }
        vp_GlobalEvent<float>.Send(EventName.UPDATEPROGRESS, (float)HeroData1.hero_total_HP);
    }

    /// <summary>
    /// Copies role level, exp and ID from the given data, builds the hero and weapon, and sets up
    /// the items. In asynchronous PvP it then applies the opponent-side overrides. Current HP is
    /// set last so it matches any overridden total.
    /// </summary>
    public void initAll(GameDefine.P_RoleData _PlayerData, GameDefine.P_WeaponData[] _weaponIDs, GameDefine.P_ItemData[] _itemIDs)//初始化指定数据
    {
        //拷贝武器信息
        P_weapondata = (GameDefine.P_WeaponData[])_weaponIDs.Clone();
        P_playerdata = _PlayerData;

        hero_CurLevel = _PlayerData.m_level;
        hero_CurEXP = _PlayerData.m_curExp;
        m_PlayerRoleID = _PlayerData.m_roleID;
        LoadPlayerData();//初始化随机数据
        LoadWeapenData();
        //手雷
        m_itemData1 = new ItemUseData();

        m_itemData1.LoadDataById( GameDefine.GetItemId(GameDefine.itemIDs.E_Grenades));

        this.ItemData1.AddFactor += (float)this.HeroData1.hero_total_item_power;
        m_itemData2 = new ItemUseData();
        m_itemData2.LoadDataById(GameDefine.GetItemId(GameDefine.itemIDs.E_RPG));
        this.ItemData2.AddFactor += (float)this.HeroData1.hero_total_item_power;
        //补血道具
        m_itemData3 = new ItemUseData();

        m_itemData3.LoadDataById(GameDefine.GetItemId(GameDefine.itemIDs.E_Cure));

        this.ItemData3.AddFactor += (float)this.HeroData1.hero_total_item_power;

        //PVP处理
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
        {
            // Health overrides total HP only when positive; defense is overwritten even when it is
            // zero.
            if (PVPData.Instance.ClientInfo.health > 0)
            {
                HeroData1.hero_total_HP = PVPData.Instance.ClientInfo.health;
            }
            HeroData1.hero_total_def = PVPData.Instance.ClientInfo.defend;
        }

        hero_CurHP = this.HeroData1.hero_total_HP;//获取buff后的最大生命值
        hero_Damage = 0;
        m_IsFirst = false;
    }
    protected void RegisterAllEvent()
    {
        vp_GlobalEvent<Vector3>.Register("CurAngle", new vp_GlobalCallback<Vector3>(SetCurAngles));
        vp_GlobalEvent<bool>.Register("IsFirst", new vp_GlobalCallback<bool>(SetIsFirst));
        vp_GlobalEvent.Register(EventName.RELEASSKILL, SkillAct);
        vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", EventMessageHandle);
    }
    protected void UnRegisterAllEvent()
    {

        vp_GlobalEvent<Vector3>.Unregister("CurAngle", new vp_GlobalCallback<Vector3>(SetCurAngles));
        vp_GlobalEvent<bool>.Unregister("IsFirst", new vp_GlobalCallback<bool>(SetIsFirst));
        vp_GlobalEvent.Unregister(EventName.RELEASSKILL, SkillAct);
        vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", EventMessageHandle);
    }

    // The player acts out a skill asked for by its button: the bomb strike (RELEASSKILL, taken up
    // by PlaySkills as "SkillAct") and the weapon's skill (MSG_SKILLRELEASECLICK, taken up by
    // SkillRelease as MSG_SKILLRELEASE).
    private void SkillAct()
    {
        vp_GlobalEvent.Send("SkillAct");
    }

    /// <summary>
    /// Re-sends on the same "GlobalMessageType" channel it listens to; the relayed MSG_SKILLRELEASE
    /// comes back here and is ignored, so it doesn't loop.
    /// </summary>
    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        if (_msgType == GameDefine.MessageType.MSG_SKILLRELEASECLICK)
        {
            vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SKILLRELEASE, _arg);
        }
    }

    public void SetCurAngles(Vector3 _value)
    {
        m_cureentOrAngles = _value;
    }

    /// <summary>
    /// 初始化玩家数据
    /// </summary>
    public void LoadPlayerData()
    {
        LoadPlayerData(m_PlayerRoleID);
    }

    public void LoadPlayerData(int _heroID)
    {
        // Role ID and level come from PlayerDataManager's player data, while the weapon and
        // equipment come from this component's copies. P_weapondata must hold at least one entry.
        HeroData1 = new HeroData(PlayerDataManager.GetInstance().P_playerData.m_roleID,PlayerDataManager.GetInstance().P_playerData.m_level, P_weapondata[0].m_weaponID, P_playerdata.m_equipID);
        this.HeroData1.hero_cur_weaponID = P_weapondata[0].m_weaponID;
        this.HeroData1.hero_cur_weaponStar = P_weapondata[0].m_weaponStar;
        this.HeroData1.hero_Unique_weaponID = P_weapondata[0].m_UniqueID;
    }
    /// <summary>
    /// 初始化武器数据
    /// </summary>
    public void LoadWeapenData()
    {
        // The HeroWeaponData instance is reused across weapon changes and reloaded in place.
        if (m_weaponData == null)
        {
            m_weaponData = new HeroWeaponData();
        }
        
        // IDs above 10000 whose last three digits exceed 1 encode a base ID and a level: 12005
        // loads base "12" at level 5. Any other ID falls back to loading by the unique weapon ID.
        if (HeroData1.hero_cur_weaponID % 1000 > 1 && HeroData1.hero_cur_weaponID > 10000)
        {
            string id = ((int)(HeroData1.hero_cur_weaponID) / 1000).ToString();
            m_weaponData.LoadDataByIdAndLevel(id, HeroData1.hero_cur_weaponID % 1000, HeroData1.hero_cur_weaponStar);
        }
        else
        {
            m_weaponData.LoadDataById(HeroData1.hero_Unique_weaponID);
        }
        // Weapon stats are combined with the current hero before any skill lookup or buff.
        m_weaponData.PlayerAdd(m_heroData);
        if (m_weaponData.skillID > 0 && SkillManager.GetInstance() != null)
        {
            m_skillinfo = SkillManager.GetInstance().GetSkillInfoByID(m_weaponData.skillID, m_weaponData.skillLevel);
        }
        // The battle buff is applied once per hero data; only the weapon crit buff (604) is
        // applied again on each weapon load.
        if (m_battlebuffHeroData != m_heroData || PlayerDataManager.GetInstance().m_battlebuffID == 604)
        {
            // DataGameOver clears this reference, so the battle buff is applied again after a game
            // over even for the same hero data.
            m_battlebuffHeroData = m_heroData;
            AddBattlebuff(PlayerDataManager.GetInstance().m_battlebuffID, PlayerDataManager.GetInstance().m_battlebuffValue);
        }
    }
    
    /// <summary>
    /// 血量变化
    /// </summary>
    /// <param name="_value"></param>
    public void ChangeHp(ObscuredInt _value)
    {
        // Pass a negative value for damage and a positive one for healing. The sum is clamped to
        // total HP: 950 + 100 with a total of 1000 ends at 1000. In god or dead state the setter
        // keeps the old HP, but the bar update is still sent.
        Hero_CurHP = (ObscuredInt)(Hero_CurHP + _value);
        if (Hero_CurHP > HeroData1.hero_total_HP)
        {
            Hero_CurHP = HeroData1.hero_total_HP;
        }
        vp_GlobalEvent<float>.Send(EventName.UPDATEPROGRESS, (float)Hero_CurHP);
    }

    /// <summary>
    /// 获取经验、进行升级逻辑
    /// </summary>
    /// <param name="_exp"></param>
    /// <returns></returns>
    public bool AddExp(float _exp)
    {
        // Level-up handling is left to HeroData; this method only notifies listeners of the change
        // and returns false.
        HeroData1.HeroAddExp(_exp);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        return false;
    }


    /// <summary>
    /// 获取最终伤害
    /// </summary>
    /// <param name="_crit"></param>
    /// <returns></returns>
    public float GetDamage(bool _crit)
    {
        // The base roll is fire power × a random factor in [1, cur_crit]. With power 100, cur_crit
        // 1.5 and a roll of 1.2 this gives 120; a crit with total_crit 0.5 gives 120 × 1.5 × 1.5 =
        // 270.
        float ret = (float)m_weaponData.Weapon_fire_power * UnityEngine.Random.Range(1f, (float)HeroData1.hero_cur_crit);
        if (_crit)
        {
            ret = ret * (float)HeroData1.hero_cur_crit * ((float)HeroData1.hero_total_crit + 1);
        }
        else
        {
            // A non-crit discards the first roll and takes a new one from the overload below.
            ret = GetDamage();
        }
        return ret;
    }

    public float GetDamage()
    {
        float ret = (float)m_weaponData.Weapon_fire_power * UnityEngine.Random.Range(1f, (float)HeroData1.hero_cur_crit);
        return ret;
    }
    public void SetIsFirst(bool _value)
    {
        m_IsFirst = _value;
    }
    public void ChangeWeapon(int _value)
    {
        // The index switch happens only when more than one weapon is owned; _value must be a valid
        // index into P_weapondata.
        if (P_weapondata.Length > 1)//防止沒有武器為0時有問題
        {
            this.HeroData1.hero_cur_weaponID = (ObscuredInt)P_weapondata[_value].m_weaponID;
            this.HeroData1.hero_Unique_weaponID = (ObscuredInt)P_weapondata[_value].m_UniqueID;
        }
        LoadWeapenData();
        if (m_weaponData.skillID > 0)
        {
             // Prefers the skill info from SkillManager's list and falls back to a lookup by ID
             // and level when the list has none. This replaces the info LoadWeapenData just set.
             m_skillinfo = SkillManager.GetInstance().GetSkillinfoByList(m_weaponData.skillID);
             if (m_skillinfo == null)
             {
                 m_skillinfo = SkillManager.GetInstance().GetSkillInfoByID(m_weaponData.skillID, m_weaponData.skillLevel);
             }
        }
    }

    /// <summary>
    /// Sets only the current ID and star. If the ID doesn't match the encoded form, LoadWeapenData
    /// loads the existing unique weapon ID instead.
    /// </summary>
    public void ChangeWeaponByID(int _id,int _star)
    {
        this.HeroData1.hero_cur_weaponID = (ObscuredInt)_id;
        this.HeroData1.hero_cur_weaponStar = (ObscuredInt)_star;
        LoadWeapenData();
    }

    public void AddBattlebuff(int _id,float m_buffvalue)
    {
        // Every call replaces slot 4 with the item loaded by the buff ID. For 607 to 609 that is
        // the only effect.
        m_itemData4 = new ItemUseData();
        m_itemData4.LoadDataById(_id.ToString());
        switch (_id)
        {
            case 601:
                // 601 scales total HP by (1 + value), so 1000 with 0.2 gives 1200, truncated by
                // the cast. 602, 603 and 605 add to defense, weapon power and exp bonus. 606 sets
                // total HP to 9999.
                HeroData1.hero_total_HP = (ObscuredInt)(HeroData1.hero_total_HP * (1 + m_buffvalue));
                break;
            case 602:
                HeroData1.hero_total_def += m_buffvalue;
                break;
            case 603:
                HeroData1.hero_total_wpn += m_buffvalue;
                break;
            case 604:
                WeaponData.WeaponCritAdd(m_buffvalue);
                break;
            case 605:
                HeroData1.hero_total_ExpAdd += (m_buffvalue);
                break;
            case 606:
                HeroData1.hero_total_HP = 9999;
                break;
            case 607:
                break;
            case 608:
                break;
            case 609:
                break;

        }
    }


    public void DataGameOver()
    {
        // Resets the hero's totals through HeroData and forgets which hero got the battle buff, so
        // the next weapon load applies it again.
        HeroData1.InitTotalData();
        m_battlebuffHeroData = null;
      
    }

    public void AddDroneActiveBuff(bool _active,float _buffValue)
    {
        // Drones 201 and 202 add the buff value to weapon power while active and subtract it when
        // inactive, so calls must come in matching pairs. Drone 101 sets a temporary shield.
        int _uuid = SaveManager.Instance.CurDrone();
        switch(_uuid)
        {
            case 201:
            case 202:
                {
                    if (_active)
                    {
                        HeroData1.hero_total_wpn += _buffValue;
                    }
                    else
                    {
                        HeroData1.hero_total_wpn -= _buffValue;
                    }
                    break;
                }
            case 101:
                {
                    if (_active)
                    {
                        TempShield(_active, (int)_buffValue);
                    }
                    else
                    {
                        TempShield(_active);
                    }
                    break;
                }
        }
    }

    public void AddDronePassiveBuff()
    {
        int _droneID = SaveManager.Instance.CurDrone();
        int _type = uac.Instance().getIntById(_droneID.ToString(), "uac_skill_reactive");
        // The buff is the per-step value times the saved drone value: a step of 0.05 and a saved
        // value of 4 give 0.2. Type 1 adds to the HP multiplier and type 2 adds straight to weapon
        // power.
        float _buff = uac.Instance().getFloatById(_droneID.ToString(), "uac_skill_reactive_step") * SaveManager.Instance.LoadDroneData(_droneID);
        switch (_type)
        {
            case 1:
                m_bloodBuff += _buff;
                break;
            case 2:
                HeroData1.hero_total_wpn += _buff;
                break;

        }
    }

    public void AddDronePerkBuff(string _id)
    {
        // Perk type 1 feeds the HP multiplier, 2 weapon power, 3 all item slots, 4 the defense
        // multiplier and 5 weapon crit; other types do nothing.
        int _type = uac_pupils.Instance().getIntById(_id,"pupils_type");
        float _nubValue = uac_pupils.Instance().getFloatById(_id, "pupils_nub");
        switch (_type)
        {
            case 1:
                m_bloodBuff += _nubValue;
                break;
            case 2:
                HeroData1.hero_total_wpn += _nubValue;
                break;
            case 3:
                AddItemBuff(_nubValue);
                break;
            case 4:
                m_defenseBuff += _nubValue;
                break;
            case 5:
                WeaponData.WeaponCritAdd(_nubValue);
                break;


        }

    }
    /// <summary>
    /// 开局是进行buff增幅计算
    /// </summary>
    public void RaiseBloodAndDefense()
    {
        // With total HP 1000 and a blood buff of 0.2, total HP becomes 1200. The setter then fills
        // current HP to that value and the new maximum is sent to the UI. Defense scales the same
        // way.
        if (m_bloodBuff > 0)
        {
            HeroData1.hero_total_HP = (ObscuredInt)(HeroData1.hero_total_HP * (1 + m_bloodBuff));
            Hero_CurHP = HeroData1.hero_total_HP;
            vp_GlobalEvent<float>.Send(EventName.SET_MAX_HP, (float)HeroData1.hero_total_HP);
        }
        if (m_defenseBuff > 0)
        {
            HeroData1.hero_total_def = (ObscuredFloat)(HeroData1.hero_total_def * (1 + m_defenseBuff));
        }
    }

    /// <summary>
    /// Deactivating always clears the shield to 0 and ignores _value.
    /// </summary>
    private void TempShield(bool _active, int _value = 0)
    {
        if (_active)
        {
            hero_CurShield = _value;
        }
        else
        {
            hero_CurShield = 0;
        }
    }

}
