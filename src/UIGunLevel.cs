/*
 * Computes per-level weapon upgrade data from configuration tables and drives the weapon upgrade
 * screen, which spends gold, diamonds and materials. GunLevelManager is a lazily created
 * singleton. It scales each stat by level minus one, weights the results by weapon type into a
 * combat value (CE), and reads the cost row for the level it is given. It also reads and writes
 * the gun level held in WeaponDataManager parts and mirrors that level to PlayerPrefs. UIGunLevel
 * must receive SetUIData before RefreshUI runs, because RefreshUI reads the gun data and star ID
 * that call stores; each upgrade path checks currency, changes the level through SetGunLevel,
 * compares CE before and after for reporting, then refreshes the screen.
 */
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds no instance state; every query goes back to the tables and WeaponDataManager, so results
/// reflect the stored level at the moment of the call.
/// </summary>
public class GunLevelManager
{
    private static GunLevelManager m_instance;
    public static GunLevelManager Instance
    {
        get
        {
            // The outer null test skips the lock once the instance exists; the inner test stops
            // two threads that both saw null from each creating an instance.
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new GunLevelManager();
                    }
                }
            }
            return m_instance;
        }
    }
    /// <summary>
    /// Static readonly, so it is initialized when the type is first used, before Instance can take
    /// the lock.
    /// </summary>
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Public, so instances besides Instance can exist; they behave the same because the class has
    /// no instance fields.
    /// </summary>
    public GunLevelManager() { }

    /// <summary>
    /// Reads the "wpn_type" column for the star ID; GetGunLevelData uses the result as the row key
    /// into wpn_CE.
    /// </summary>
    public int GetWeaponType(string wpnStarID)
    {
        return wpn_star.Instance().getIntById(wpnStarID, "wpn_type");
    }

    public ST_GUNLEVEL GetGunLevelData(string wpnStarID, int level)
    {
        int type = GetWeaponType(wpnStarID);

        ST_GUNLEVEL data = new ST_GUNLEVEL();
        data.Level = level;

        // Each stat is the per-level value from wpn_promote multiplied by level - 1, so every stat
        // is zero at level 1; fire_power 5 at level 3 gives 10.
        data.Attack = wpn_promote.Instance().getIntById(wpnStarID, "fire_power") * (level - 1);
        data.Penetrate = wpn_promote.Instance().getFloatById(wpnStarID, "penetrate") * (level - 1);
        data.Crit = wpn_promote.Instance().getFloatById(wpnStarID, "crit") * (level - 1);
        data.Fire_rate = wpn_promote.Instance().getFloatById(wpnStarID, "fire_rate") * (level - 1);
        // Magazine size rounds up: 0.4 per level at level 5 gives 1.6, stored as 2.
        data.Magazine_size = Mathf.CeilToInt(wpn_promote.Instance().getFloatById(wpnStarID, "magazine_size") * (level - 1));
        data.Reload_speed = wpn_promote.Instance().getFloatById(wpnStarID, "reload_speed") * (level - 1);
        data.Accuracy = wpn_promote.Instance().getFloatById(wpnStarID, "accuracy") * (level - 1);
        data.Recoil = wpn_promote.Instance().getFloatById(wpnStarID, "recoil") * (level - 1);

        // CE值=
        // 攻击*“攻击CE”+                   
        // 穿甲*“穿甲Ce”+          
        // 暴击*“暴击CE”+                      
        // 射速*“射速CE”+           
        // 弹匣*“弹匣CE”+
        // 装弹时间*装弹CE+                 
        // 精准度*”精准度Ce”+          
        // 后坐力*”后坐力Ce”
        float cE_atk = (int)data.Attack * wpn_CE.Instance().getFloatById(type.ToString(), "fire_power_CE");
        // Each stat is weighted by its weapon-type column in wpn_CE and the eight products are
        // summed; Attack 10 × 2.5 plus Penetrate 0.3 × 100 with the other terms zero gives 55.
        float cE_penetrate = (float)data.Penetrate * wpn_CE.Instance().getFloatById(type.ToString(), "penetrate_CE");
        float cE_crit = (float)data.Crit * wpn_CE.Instance().getFloatById(type.ToString(), "crit_CE");
        float cE_firerate = (float)data.Fire_rate * wpn_CE.Instance().getFloatById(type.ToString(), "fire_rate_CE");
        float cE_magazinesize = (float)data.Magazine_size * wpn_CE.Instance().getFloatById(type.ToString(), "magazine_size_CE");
        float cE_reloadspeed = (float)data.Reload_speed * wpn_CE.Instance().getFloatById(type.ToString(), "reload_speed_CE");
        float cE_accuracy = (float)data.Accuracy * wpn_CE.Instance().getFloatById(type.ToString(), "accuracy_CE");
        float cE_recoil = (float)data.Recoil * wpn_CE.Instance().getFloatById(type.ToString(), "recoil_CE");

        // The (int) cast truncates toward zero, so a sum of 55.9 becomes 55.
        data.CE = (int)(cE_atk + cE_penetrate + cE_crit + cE_firerate + cE_magazinesize + cE_reloadspeed + cE_accuracy + cE_recoil);

        // Costs come from the row keyed by the level passed in, so for level 5 this is what the
        // upgrade buttons charge to move from 5 to 6.
        data.NeedGold = wpn_lvup_cost.Instance().getIntById(data.Level.ToString(), "wpn_up_gold");
        data.NeedDiamond = wpn_lvup_cost.Instance().getIntById(data.Level.ToString(), "wpn_up_diamond");
        data.Success = wpn_lvup_cost.Instance().getFloatById(data.Level.ToString(), "wpn_success");
        data.CostID = wpn_lvup_cost.Instance().getById(data.Level.ToString(), "cost_ID");

        // The "cost_type" column is used as the number of material entries; the cost row then
        // holds obj_ID_n and obj_nub_n columns up to that count.
        data.RequsetCount = cost.Instance().getIntById(data.CostID, "cost_type");

        // Returns before RequsetMaters is allocated, so consumers loop on RequsetCount rather than
        // on the array.
        if (data.RequsetCount <= 0)
        {
            return data;
        }

        data.RequsetMaters = new ST_MATERS[data.RequsetCount];
        for (int count = 0; count < data.RequsetCount; count++)
        {
            // Columns are 1-based: array slot 0 reads obj_ID_1 and obj_nub_1.
            data.RequsetMaters[count].m_id = cost.Instance().getIntById(data.CostID, string.Format("obj_ID_{0}", count + 1));
            data.RequsetMaters[count].m_count = cost.Instance().getIntById(data.CostID, string.Format("obj_nub_{0}", count + 1));
        }

        return data;
    }

    /// <summary>
    /// Parses the numeric prefix before '_' as the part ID: "12034_2" gives 12034, which exceeds
    /// 10000 and is integer-divided to 12, while "5_2" stays 5. A prefix that is not an integer
    /// makes int.Parse throw FormatException.
    /// </summary>
    public ST_GUNLEVEL GetGunLevelData(string wpnStarID)
    {
        int id = int.Parse(wpnStarID.Split('_')[0]);
        if (id > 10000)
        {
            id = id / 1000;
        }
        // The current level comes from WeaponDataManager's part record for the reduced ID.
        int level = WeaponDataManager.instance.GetParts(id).m_gunLevel;
        return GetGunLevelData(wpnStarID, level);
    }

    /// <summary>
    /// Copies only the stats and CE into ST_WEAPON; costs and materials are dropped.
    /// </summary>
    public ST_WEAPON GetWeaponData(string wpnStarID, int level)
    {
        ST_WEAPON wpnData = new ST_WEAPON();

        ST_GUNLEVEL gunLevelData = GetGunLevelData(wpnStarID, level);

        wpnData.CE = gunLevelData.CE;
        wpnData.Attack = gunLevelData.Attack;
        wpnData.Penetrate = gunLevelData.Penetrate;
        wpnData.Crit = gunLevelData.Crit;
        wpnData.FireRate = gunLevelData.Fire_rate;
        wpnData.MagazineSize = gunLevelData.Magazine_size;
        wpnData.ReloadSpeed = gunLevelData.Reload_speed;
        wpnData.Accuracy = gunLevelData.Accuracy;
        wpnData.Recoil = gunLevelData.Recoil;

        return wpnData;
    }

    /// <summary>
    /// Uses the same ID reduction as the single-argument GetGunLevelData.
    /// </summary>
    public ST_WEAPON GetWeaponData(string wpnStarID)
    {
        int id = int.Parse(wpnStarID.Split('_')[0]);
        if (id > 10000)
            id = id / 1000;
        int level = WeaponDataManager.instance.GetParts(id).m_gunLevel;
        return GetWeaponData(wpnStarID, level);
    }

    //获得最高级枪的数据
    public ST_WEAPON GetMaxWeaponData(string wpnStarID)
    {

        // 40 is the level cap, matching IsWeaponCanUpgrade, GetWeaponCanUpCountByWeapon, GunToMax
        // and RefreshUI; changing it means changing all of them together.
        int level = 40;

        return GetWeaponData(wpnStarID, level);
    }

    /// <summary>
    /// Parts are matched by the table's "wpn_ID" for the star ID. Only the first matching part is
    /// updated and saved, and if none matches nothing changes.
    /// </summary>
    public void SetGunLevel(string wpnStarID, ObscuredInt level)
    {
        int weaponID = wpn_star.Instance().getIntById(wpnStarID, "wpn_ID");

        for (int index = 0; index < WeaponDataManager.instance.m_parts.Length; index++)
        {
            if ((int)WeaponDataManager.instance.m_parts[index].m_weaponUniteID == weaponID)
            {
                WeaponDataManager.instance.m_parts[index].m_gunLevel = level;

                SaveGunLevel((int)WeaponDataManager.instance.m_parts[index].m_weaponUniteID, WeaponDataManager.instance.m_parts[index].m_weaponUniteCount, level);
                break;
            }
        }
    }

    void SaveGunLevel(int weaponID,int count, ObscuredInt level)
    {
        // The key joins ID, count and suffix with no separator: weaponID 12 and count 3 give
        // "123GunLevel".
        PlayerPrefs.SetInt(weaponID.ToString() + count.ToString() + "GunLevel", (int)level);
    }

    #region 各种材料是否足够

    /// <summary>
    /// Passes the negated cost to MoneyChange and returns its result. Callers treat true as the
    /// gold step being done and go on to raise the level with no further gold call.
    /// </summary>
    public bool IsGoldEnough(int needGold)
    {
        bool isEnough = PlayerDataManager.GetInstance().MoneyChange(-needGold);
        if (isEnough)
        {
            //成功使用金币
            DataReportManager.instance.useGold(44, needGold, (int)PlayerDataManager.GetInstance().GoldMoney-needGold);

        }
        return isEnough;
    }

    /// <summary>
    /// Same pattern as IsGoldEnough for diamonds; the balance reported is Diamonds minus the cost.
    /// </summary>
    public bool IsDiamondEnough(int needDiamond)
    {
        bool isEnough =  PlayerDataManager.GetInstance().DiamondsChange(-needDiamond);
        if (isEnough)
            DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_WEAPONPARTUP, needDiamond, (int)PlayerDataManager.GetInstance().Diamonds-needDiamond);// 钻石使用日志
        return isEnough;
    }

    /// <summary>
    /// Returns true when RequsetCount is zero or less, since the loop never runs; otherwise it
    /// stops at the first material whose owned count is below the needed count.
    /// </summary>
    public bool IsMaterEnough(ST_GUNLEVEL data)
    {
        bool isEnough = true;

        for (int index = 0; index < data.RequsetCount; index++)
        {
            int count = ItemManager.instance.getItemNumById(data.RequsetMaters[index].m_id);
            if (count < data.RequsetMaters[index].m_count)
            {
                isEnough = false;
                break;
            }
        }

        return isEnough;

    }

    /// <summary>
    /// Subtracts each needed count by adding its negative, with no stock check of its own;
    /// GoldUpgrade calls it only after IsMaterEnough and IsGoldEnough succeed.
    /// </summary>
    public void CostMater(ST_GUNLEVEL data)
    {
        for (int index = 0; index < data.RequsetCount; index++)
        {
            ItemManager.instance.AddItem(data.RequsetMaters[index].m_id, -data.RequsetMaters[index].m_count);
        }
    }


    #endregion


    /// <summary>
    /// Gold is checked through MoneyEnough rather than MoneyChange, and diamonds are not
    /// considered; a weapon at or above level 40 is never upgradable.
    /// </summary>
    private bool IsWeaponCanUpgrade(ST_GUNLEVEL data)
    {
        if (data.Level >= 40)
            return false;

        for (int index = 0; index < data.RequsetCount; index++)
        {
            int count = ItemManager.instance.getItemNumById(data.RequsetMaters[index].m_id);
            if (count < data.RequsetMaters[index].m_count)
            {
                return false;
            }
        }

        if (!PlayerDataManager.GetInstance().MoneyEnough(data.NeedGold))
        {
            return false;
        }

        return true;
    }

    //能否升级
    public bool CanUpgradeByWeaponStarID(string wpnStarID)
    {
        // Uses the stored current level via the single-argument overload.
        ST_GUNLEVEL gunLevelData = GetGunLevelData(wpnStarID);
        return IsWeaponCanUpgrade(gunLevelData);
    }

    //该枪能升级最大等级的次数
    public int GetWeaponCanUpCountByWeapon(string wpnStarID)
    {
        int count = 0;

        ST_GUNLEVEL data = GetGunLevelData(wpnStarID);

        // Level 33 gives 7; the result is not clamped, so a level above 40 gives a negative count.
        count = 40 - data.Level;

        return count;
    }
}

/// <summary>
/// 武器升级界面
/// </summary>
public class UIGunLevel : MonoBehaviour
{
    Text m_typeName;

    Text m_weaponName;

    /// <summary>
    /// Star icons; SetUIData lights as many as the weapon's star count, which must not exceed the
    /// array length.
    /// </summary>
    Image[] m_startArray;

    /// <summary>
    /// GetComponentsInChildren&lt;Transform&gt; also returns the startbg transform itself as
    /// element 0, so SetUIData's index test counts it among the slots.
    /// </summary>
    Transform[] m_startbgArray;

    Text m_introduceWeapon;

    UnityEngine.UI.Button m_goldUpgradeBtn;

    Text m_goldText;

    UnityEngine.UI.Button m_diamondUpgradeBtn;

    Text m_diamondText;

    HorizontalLayoutGroup m_horizontallGrid;

    GameObject m_materItemPrefab;

    GameObject m_noMaters;
    GameObject m_needMaters;

    GameObject m_matersTitleGo;

    GameObject m_max;

    Button m_freeButton;
    Button m_allButton;

    AudioSource m_audio;

    /// <summary>
    /// Reusable material slots cloned from the grid's template; LoadMaters grows this list but
    /// never shrinks it, hiding extras instead.
    /// </summary>
    List<EquipMaterItem> m_materItems = new List<EquipMaterItem>();

    /// <summary>
    /// Must be assigned in the inspector; Awake instantiates it, and a null value makes Instantiate
    /// throw.
    /// </summary>
    public GameObject UpgradeEffectPrefab;
    ParticleSystem m_upgradeParticle;

    GunData gunData;

    /// <summary>
    /// Upgrade data for the displayed level, rebuilt by each RefreshUI; the upgrade handlers pay
    /// its costs and add one to its Level.
    /// </summary>
    ST_GUNLEVEL levelData;

    /// <summary>
    /// Format WeaponID_WeaponStar, for example "12_3", set by SetUIData.
    /// </summary>
    string curWpnStarID;

    /// <summary>
    /// Order follows the hierarchy; RefreshUI writes indexes 0 to 9 with fixed meanings, so at
    /// least ten entries are needed.
    /// </summary>
    UIGunLevelAttribute[] attributes;

    GameObject m_bottmBG;
    Animation m_ani;
    /// <summary>
    /// Set in OnEnable and cleared by Update once the open animation stops, so the guide event
    /// fires once per enable.
    /// </summary>
    bool m_isStartAni;


    /// <summary>
    /// If the Animation component is absent, the flag stays set and the guide event is never sent.
    /// </summary>
    void Update() {
        if (m_isStartAni &&
            m_ani != null  && !m_ani.isPlaying)
        {
            m_isStartAni = false;
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "wpnLevelUpUI");
            GuideSystem.NoShieldTouch();
        }
    }

    /// <summary>
    /// Every child is looked up by path; a renamed or absent child makes Find return null and the
    /// following GetComponent call throws. Listeners are added only here, so they attach once per
    /// component lifetime.
    /// </summary>
    void Awake()
    {
        m_ani = GetComponent<Animation>();
        m_typeName = transform.Find("name/typeNameText").GetComponent<Text>();

        m_weaponName = transform.Find("name/weaponNameText").GetComponent<Text>();

        m_startArray = transform.Find("start").GetComponentsInChildren<Image>();

        m_startbgArray = transform.Find("startbg").GetComponentsInChildren<Transform>();


        m_introduceWeapon = transform.Find("introduce/weaponText").GetComponent<Text>();

        attributes = transform.Find("info/scrollProperty/PanelAll").GetComponentsInChildren<UIGunLevelAttribute>();


        m_goldUpgradeBtn = transform.Find("info/buttonGrid/goldUpgrade").GetComponent<UnityEngine.UI.Button>();
        m_goldText = transform.Find("info/buttonGrid/goldUpgrade/numText").GetComponent<Text>();


        m_diamondUpgradeBtn = transform.Find("info/buttonGrid/diamondUpgrade").GetComponent<UnityEngine.UI.Button>();
        m_diamondText = transform.Find("info/buttonGrid/diamondUpgrade/numText").GetComponent<Text>();

        m_horizontallGrid = transform.Find("info/grid").GetComponent<HorizontalLayoutGroup>();


        m_freeButton = transform.Find("info/freeButton").GetComponent<Button>();

        m_noMaters = transform.Find("info/noMaters").gameObject;

        m_needMaters = transform.Find("info/needMaters").gameObject;

        m_matersTitleGo = transform.Find("info/consumeText").gameObject;

        m_bottmBG = transform.Find("info/ButtonBGImage").gameObject;

        m_max = transform.Find("info/max").gameObject;

        m_freeButton.gameObject.SetActive(false);

        m_allButton = transform.Find("allButton").GetComponent<Button>();

        m_audio = GetComponent<AudioSource>();

        m_allButton.onClick.AddListener(GunUpgradeMax);
        m_goldUpgradeBtn.onClick.AddListener(GoldUpgrade);
        m_diamondUpgradeBtn.onClick.AddListener(DiamondUpgrade);
        Adunion4Unity.Instance.LogGOsChildsName(m_diamondUpgradeBtn.transform.gameObject);
        Adunion4Unity.Instance.LogComponentsName(m_diamondUpgradeBtn.transform.gameObject);

        // The effect is parented to this screen, placed at a fixed local offset and hidden until
        // an upgrade plays it.
        GameObject goObj = Object.Instantiate(UpgradeEffectPrefab) as GameObject;
        goObj.transform.SetParent(transform);
        m_upgradeParticle = goObj.GetComponent<ParticleSystem>();

        goObj.transform.localPosition = new Vector3(-200, 35, -160);
        goObj.SetActive(false);
    }

    /// <summary>
    /// The RefreshUI subscription lives only while enabled; OnDisable removes it, so player data
    /// changes while hidden do not refresh the screen.
    /// </summary>
    void OnEnable()
    {
        AdVedioCallBack.Instance.ShowDelayFullScreen("13");
        m_isStartAni = true;
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshUI);
    }

    void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshUI);
        // Hiding the effect lets the next upgrade restart it from an inactive object.
        m_upgradeParticle.gameObject.SetActive(false);
    }

    /// <summary>
    /// 最高等级升级
    /// </summary>
    void GunUpgradeMax()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);

        // The check goes through DroneLevelManager with a fixed 10000; on false the diamond gift
        // popup opens with 0 and the level is untouched.
        if (DroneLevelManager.Instance.IsDiamondEnough(10000))
        {
            GunToMax();
            
        }
        else
        {
            PopUiManager.GetInstance().ShowDiamondGift(0);
        }
    }

    /// <summary>
    /// Sets level 40 directly, whatever the current level, with no material or gold cost of its
    /// own.
    /// </summary>
    void GunToMax()
    {
        GuideManager.Instance().SetGuideModeStatus(GuideManager.GuideMode.NormalMode);
        //guide
        GuideStateManager.Instance().setLevelUpWpnTrue();
        //end
        int oldCE;
        int newCE;
        // CE is read before and after SetGunLevel; swapping the order would report the new CE as
        // both values.
        ST_WEAPON originData = WeaponDataManager.instance.GetWeaponData(curWpnStarID);
        oldCE = originData.CE;
        GunLevelManager.Instance.SetGunLevel(curWpnStarID, 40);
        newCE = WeaponDataManager.instance.GetWeaponData(curWpnStarID).CE;
        RecodeCE(oldCE,newCE);

        UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponPart, 40);
        //任务统计&成就统计-升级武器
        SaveManager.Instance.addWeaponUpNum(40);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_weaponUp, 40);
        PlayerDataManager.GetInstance().initWeapenData();

        vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
        AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
        m_upgradeParticle.gameObject.SetActive(true);
        m_upgradeParticle.Play();

        // RefreshUI comes last so the screen switches to the max state, which hides the upgrade
        // buttons.
        RefreshUI();
    }

    /// <summary>
    /// 升级
    /// </summary>
    void GoldUpgrade()
    {
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "info/buttonGrid/goldUpgrade");
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);

        // Materials are checked before gold, so a material shortage shows dialog 591 and no gold
        // call is made.
        if (GunLevelManager.Instance.IsMaterEnough(levelData))
        {
            // Inside this branch the gold call has already returned true, so materials are
            // consumed without another check.
            if (GunLevelManager.Instance.IsGoldEnough((int)(levelData.NeedGold)))
            {
                //guide
                GuideStateManager.Instance().setLevelUpWpnTrue();
                GuideManager.Instance().SetGuideModeStatus(GuideManager.GuideMode.NormalMode);
                vp_GlobalEvent<int>.Send("GUIDE_FINISH", 50);
                //end
                GunLevelManager.Instance.CostMater(levelData);

                int oldCE;
                int newCE;
                ST_WEAPON originData = WeaponDataManager.instance.GetWeaponData(curWpnStarID);
                oldCE = originData.CE;
                // Level + 1 uses levelData from the last RefreshUI, so the new level is one above
                // the level shown.
                GunLevelManager.Instance.SetGunLevel(curWpnStarID, levelData.Level + 1);
                newCE = WeaponDataManager.instance.GetWeaponData(curWpnStarID).CE;
                RecodeCE(oldCE,newCE);

                // Refreshing right after the level change makes the next click read costs for the
                // new level.
                RefreshUI();
                UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponPart, 1);
                //任务统计&成就统计-升级武器
                SaveManager.Instance.addWeaponUpNum(1);
                SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_weaponUp, 1);
                PlayerDataManager.GetInstance().initWeapenData();
                vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
                AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
                m_upgradeParticle.gameObject.SetActive(true);
                m_upgradeParticle.Play();
            }
            else
            {
                // On a gold failure the materials and level are untouched; the gold gift opens and
                // the attempt is reported with weapon name, star and level.
                PresentModel.m_isDeficiency = true;
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE;
                PopUiManager.GetInstance().ShowGoldGift();

                int wpnID = wpn_star.Instance().getIntById(curWpnStarID, "wpn_ID");
                int wpnStar = wpn_star.Instance().getIntById(curWpnStarID, "wpn_star");
                string _wpnName = wpnConfig.Instance().getById(wpnID.ToString(), "wpn_name");
                DataReportManager.instance.IntensifyCardPoint(_wpnName, wpnStar, levelData.Level);
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog,
                ChooseTextHandle.getFontContent(591), false);
        }
    }

    /// <summary>
    /// Unlike GoldUpgrade, no materials are checked or consumed and no GUIDE_FINISH event is sent;
    /// diamonds alone pay for one level.
    /// </summary>
    void DiamondUpgrade()
    {
        Debug.Log("+++ UIGunLevel.DiamondUpgrade : " + m_diamondText.text);
        if (GunLevelManager.Instance.IsDiamondEnough((int)(levelData.NeedDiamond)))
        {
            //guide
            GuideStateManager.Instance().setLevelUpWpnTrue();
            GuideManager.Instance().SetGuideModeStatus(GuideManager.GuideMode.NormalMode);
            //end

            int oldCE;
            int newCE;
            // CE is taken around SetGunLevel in the same order as in GoldUpgrade.
            oldCE = WeaponDataManager.instance.GetWeaponData(curWpnStarID).CE;
            GunLevelManager.Instance.SetGunLevel(curWpnStarID, levelData.Level + 1);
            newCE = WeaponDataManager.instance.GetWeaponData(curWpnStarID).CE;
            RecodeCE(oldCE,newCE);

            RefreshUI();
            UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponPart, 1);
            //任务统计&成就统计-升级武器
            SaveManager.Instance.addWeaponUpNum(1);
            SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_weaponUp, 1);
            PlayerDataManager.GetInstance().initWeapenData();
            vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
            AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
            m_upgradeParticle.gameObject.SetActive(true);
            m_upgradeParticle.Play();
        }
        else
        {
            PresentModel.m_isDeficiency = true;
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE;
            // The popup receives the full diamond cost as a float.
            PopUiManager.GetInstance().ShowDiamondGift((float)levelData.NeedDiamond);

            int wpnID = wpn_star.Instance().getIntById(curWpnStarID, "wpn_ID");
            int wpnStar = wpn_star.Instance().getIntById(curWpnStarID, "wpn_star");
            string _wpnName = wpnConfig.Instance().getById(wpnID.ToString(), "wpn_name");
            DataReportManager.instance.IntensifyCardPoint(_wpnName, wpnStar, levelData.Level);
        }
    }
    /// <summary>
    /// 设置基础数据
    /// </summary>
    /// <param name="data"></param>
    public void SetUIData(GunData data)
    {
        // Stores the weapon; RefreshUI and the upgrade handlers depend on it and on curWpnStarID
        // set below.
        gunData = data;
        // The weaponNameText label gets the "type_name" column and the typeNameText label gets
        // "wpn_name".
        m_weaponName.text = wpnConfig.Instance().getById(gunData.WeaponID.ToString(), "type_name");
        m_typeName.text = wpnConfig.Instance().getById(gunData.WeaponID.ToString(), "wpn_name");
        m_introduceWeapon.text = wpnConfig.Instance().getById(gunData.WeaponID.ToString(), "wpn_introduce");

        int index = 0;
        // All stars are hidden first, so no icon stays lit from a weapon shown earlier with more
        // stars.
        for (index = 0; index < m_startArray.Length; index++)
        {
            m_startArray[index].gameObject.SetActive(false);
        }

        int StarCount = (int)(gunData.WeaponStar);
        for (index = 0; index < StarCount; index++)
        {
            m_startArray[index].gameObject.SetActive(true);
            // SetStars receives the total star count for each lit icon.
            WeaponDataManager.instance.SetStars(m_startArray[index], StarCount);
        }

        // Builds the key used for every table lookup and upgrade on this screen.
        curWpnStarID = gunData.WeaponID + "_" + gunData.WeaponStar;
        // The "highest_star" value for this weapon and star decides how many background slots
        // show.
        int CeilingLevel = wpn_star.Instance().getIntById((gunData.WeaponID + "_" + StarCount).ToString(), "highest_star");

        for (index = 0; index < m_startbgArray.Length; index++)
        {
            m_startbgArray[index].gameObject.SetActive(false);
            // Indexes 0 through CeilingLevel inclusive stay active, so a ceiling of 5 shows six
            // entries.
            if (index <= CeilingLevel)
                m_startbgArray[index].gameObject.SetActive(true);
        }

        RefreshUI();
    }
    /// <summary>
    /// Recomputes levelData and every label from the stored level. It also runs on PLAYERDATACHANGE
    /// while enabled, so the cost colours follow balance changes.
    /// </summary>
    public void RefreshUI()
    {
        int curLevel = WeaponDataManager.instance.GetParts(gunData.WeaponID).m_gunLevel;
        levelData = GunLevelManager.Instance.GetGunLevelData(curWpnStarID, curLevel);
        int upLevel = curLevel + 1;

        ST_WEAPON curWpnData = WeaponDataManager.instance.GetWeaponData(curWpnStarID);
        ST_WEAPON upWpnData = WeaponDataManager.instance.GetAssignWeaponData(curWpnStarID, upLevel);

        attributes[0].SetUIData(ChooseTextHandle.getFontContent(278), curLevel.ToString(), upLevel.ToString());
        attributes[1].SetUIData(ChooseTextHandle.getFontContent(685), curWpnData.CE.ToString(), upWpnData.CE.ToString());
        attributes[2].SetUIData(ChooseTextHandle.getFontContent(686), curWpnData.Attack.ToString(), upWpnData.Attack.ToString());
        // Penetrate and Crit are fractions shown as percentages with two decimals: 0.125 becomes
        // "12.50%".
        attributes[3].SetUIData(ChooseTextHandle.getFontContent(687), (curWpnData.Penetrate * 100).ToString("F2") + "%", (upWpnData.Penetrate * 100).ToString("F2") + "%");
        attributes[4].SetUIData(ChooseTextHandle.getFontContent(688), (curWpnData.Crit * 100).ToString("F2") + "%", (upWpnData.Crit * 100).ToString("F2") + "%");
        attributes[5].SetUIData(ChooseTextHandle.getFontContent(689), curWpnData.FireRate.ToString("F2"), upWpnData.FireRate.ToString("F2"));
        attributes[6].SetUIData(ChooseTextHandle.getFontContent(690), curWpnData.MagazineSize.ToString(), upWpnData.MagazineSize.ToString());
        attributes[7].SetUIData(ChooseTextHandle.getFontContent(691), curWpnData.ReloadSpeed.ToString("F3"), upWpnData.ReloadSpeed.ToString("F3"));
        attributes[8].SetUIData(ChooseTextHandle.getFontContent(692), curWpnData.Accuracy.ToString(), upWpnData.Accuracy.ToString());
        attributes[9].SetUIData(ChooseTextHandle.getFontContent(693), curWpnData.Recoil.ToString(), upWpnData.Recoil.ToString());

        // Costs above the current balance are shown in red, otherwise in white, using rich-text
        // colour tags.
        if (levelData.NeedGold > PlayerDataManager.GetInstance().GoldMoney)
        {
            m_goldText.text = string.Format("<color=#ff0000>{0}</color>", levelData.NeedGold);
        }
        else
        {
            m_goldText.text = string.Format("<color=#ffffff>{0}</color>", levelData.NeedGold);
        }
        if (levelData.NeedDiamond > PlayerDataManager.GetInstance().Diamonds)
        {
            m_diamondText.text = string.Format("<color=#ff0000>{0}</color>", levelData.NeedDiamond);
        }
        else
        {
            m_diamondText.text = string.Format("<color=#ffffff>{0}</color>", levelData.NeedDiamond);
        }

        // A NeedDiamond of -1 hides the diamond button and moves the gold button to x 194 so it
        // sits alone; otherwise the gold button shifts to x 310 beside the diamond button.
        if (levelData.NeedDiamond!= -1)
        {
            m_diamondUpgradeBtn.gameObject.SetActive(true);
            (m_goldUpgradeBtn.transform as RectTransform).anchoredPosition = new Vector2(310, -50);
        }
        else
        {
            m_diamondUpgradeBtn.gameObject.SetActive(false);
			(m_goldUpgradeBtn.transform as RectTransform).anchoredPosition = new Vector2(194, -50);
        }
        
        // LoadMaters runs before the cap check because the level-40 branch then hides the material
        // panels it has just set.
        LoadMaters(levelData);

        if (curLevel >= 40)
        {
            for(int i = 0; i<attributes.Length;i++)
            {
                attributes[i].MaxNeedHide();
            }
            m_goldUpgradeBtn.gameObject.SetActive(false);
            m_matersTitleGo.gameObject.SetActive(false);
            m_allButton.gameObject.SetActive(false);
            m_noMaters.SetActive(false);
            m_needMaters.SetActive(false);
            m_max.SetActive(true);
        }
        else
        {
            for (int i = 0; i < attributes.Length; i++)
            {
                attributes[i].NoMaxActive();
            }
            m_goldUpgradeBtn.gameObject.SetActive(true);
            m_matersTitleGo.gameObject.SetActive(true);
            m_allButton.gameObject.SetActive(true);
            m_max.SetActive(false);
        }
        // Runs after the cap branch so the background follows the gold button's final visibility.
        m_bottmBG.SetActive(m_goldUpgradeBtn.gameObject.activeInHierarchy);
    }

    /// <summary>
    /// 加载材料
    /// </summary>
    /// <param name="data"></param>
    private void LoadMaters(ST_GUNLEVEL data)
    {
        // The empty-state panel and the material list are toggled by whether any materials are
        // required.
        m_noMaters.SetActive(data.RequsetCount <= 0);

        m_needMaters.SetActive(data.RequsetCount > 0);

        m_horizontallGrid.gameObject.SetActive(data.RequsetCount > 0);

        // All existing slots are hidden first; only the first RequsetCount are shown again below.
        for (int index = 0; index < m_materItems.Count; index++)
        {
            m_materItems[index].gameObject.SetActive(false);
        }

        if (data.RequsetCount == 0)
            return;

        // On first use, the grid child named materItem serves as the template and RequsetCount
        // clones are made from it.
        if (m_materItemPrefab == null)
        {
            m_materItemPrefab = m_horizontallGrid.transform.FindChild("materItem").gameObject;
            for (int count = 0; count < data.RequsetCount; count++)
            {
                GameObject go = Object.Instantiate(m_materItemPrefab) as GameObject;
                EquipMaterItem emi = go.GetComponent<EquipMaterItem>();
                go.gameObject.SetActive(true);
                go.transform.SetParent(m_horizontallGrid.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                m_materItems.Add(emi);

            }
        }
        else if (data.RequsetCount <= m_materItems.Count)
        {
            // Enough slots already exist, so only the first RequsetCount are reactivated.
            for (int index = 0; index < data.RequsetCount; index++)
            {
                m_materItems[index].gameObject.SetActive(true);
            }
        }
        else
        {
            // More slots are needed: all existing ones are shown, then the next loop adds the
            // rest; with 2 slots and 4 required it runs for index 1 and 2, adding two for a total
            // of 4.
            for (int index = 0; index < m_materItems.Count; index++)
            {
                m_materItems[index].gameObject.SetActive(true);
            }
            for (int index = m_materItems.Count - 1; index < data.RequsetCount - 1; index++)
            {
                GameObject go = Object.Instantiate(m_materItemPrefab) as GameObject;
                EquipMaterItem emi = go.GetComponent<EquipMaterItem>();
                go.gameObject.SetActive(true);
                go.transform.parent = m_horizontallGrid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                m_materItems.Add(emi);
            }
        }


        // Each visible slot is bound to the material at the same index.
        for (int index = 0; index < data.RequsetCount; index++)
        {
            m_materItems[index].InitUIByPartDAta(data.RequsetMaters[index]);
        }
    }

    //记录枪械CE的变化
    void RecodeCE(int lastCE, int CurCE)
    {
        // Looks up the weapon's ID, star and name so the CE change can be reported under the
        // weapon-upgrade source.
        int wpnID = wpn_star.Instance().getIntById(curWpnStarID, "wpn_ID");
        int wpnStar = wpn_star.Instance().getIntById(curWpnStarID, "wpn_star");
        string _wpnName = wpnConfig.Instance().getById(wpnID.ToString(), "wpn_name");
        DataReportManager.instance.CEChange(_wpnName, wpnStar, DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE, lastCE, CurCE);
    }
}
