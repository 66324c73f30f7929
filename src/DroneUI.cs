/*
 * Runs the drone screen. The player picks one of three drones (ids 101, 201, 202), sees its level,
 * skill and perk texts and a 3D model, and can buy, equip or level it up with gold plus materials
 * or with diamonds. Awake finds every child widget by path once. OnEnable shows the current drone
 * and hooks up event and button listeners, and OnDisable removes them again. RefreshUI sets the
 * shared m_droneID, m_level and m_levelData, fills the materials and texts, then calls
 * RefreshCost, which reads m_levelData. Each upgrade or purchase writes to SaveManager and then
 * calls RefreshUI to redraw from the saved data.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class DroneUI : MonoBehaviour {

    /// <summary>
    /// Picks which half of the info panel is visible. Only SwitchPanel reads it.
    /// </summary>
    enum DronePanel
    {
        Skill = 1,
        Perk,
    }

    private Button m_buyButton;
    private Button m_dollarBuyButton;
    private Button m_equipButton;
    private Button m_allButton;
    private Button m_skillPanelButton;
    private Button m_perkPanelButton;
    private Button m_goldUpgradeButton;
    private Button m_diamondUpgradeButton;
  
    /// <summary>
    /// Index 0, 1 and 2 stand for drones 101, 201 and 202, as wired in OnEnable. m_drone_ef and
    /// m_perks are filled in the same Awake loop with the same order.
    /// </summary>
    private Button[] m_droneButton = new Button[3];
    private Text m_titleText;
    private Text m_droneLvText;
    private Text m_droneDesText;
    private Text m_skillNameText;
    private Text m_skillLvText;
    private Text m_skillInfoText;
    private Text m_skillCurDesText;
    private Text m_skillNextDesText;
    private Text m_dronePriceText;
    private Text m_goldUpgradeNumText;
    private Text m_diamondUpgradeNumText;
    private Text m_skillButtonText;
    private Text m_perkButtonText;
    private Image m_skillImage;
    private Image m_skillButtonImage;
    private Image m_perkButtonImage;
    /// <summary>
    /// The model instance now on display. LoadModel and ShowItemSourceOfGet destroy it before
    /// replacing or hiding it.
    /// </summary>
    private GameObject m_drone;
    private GameObject m_itemGetGo;
    private GameObject m_skillPanel;
    private GameObject m_perkPanel;
    /// <summary>
    /// Selection highlight under each drone button, in the same index order as m_droneButton.
    /// SwitchEf turns on only the one matching m_droneID.
    /// </summary>
    private GameObject[] m_drone_ef = new GameObject[3];
    private GameObject m_equipped;
    private GameObject m_locked;
    private GameObject m_bottmBG;
    private GameObject m_consumeText;
    private GameObject m_noMatter;
    private GameObject m_lock;
    private GameObject m_max;
    private Transform m_modelPos;
    /// <summary>
    /// RefreshUI hands each perk the drone id, the level and its 1-based slot number.
    /// </summary>
    private DronePerk[] m_perks = new DronePerk[3];

    private HorizontalLayoutGroup m_horizontallGrid;
    /// <summary>
    /// Template row under the grid, looked up on the first LoadMaters call that needs materials.
    /// While it is null, LoadMaters builds the pool from scratch.
    /// </summary>
    private GameObject m_materItemPrefab;
    /// <summary>
    /// Pool of material rows reused across refreshes. It grows when a level needs more rows and is
    /// never trimmed; unused rows are only deactivated.
    /// </summary>
    private List<EquipMaterItem> m_materItems = new List<EquipMaterItem>();
    private DrogDroneController m_uiController;

    private AudioSource m_audio;

    public GameObject UpgradeEffectPrefab;
    private ParticleSystem m_upgradeParticle;

    /// <summary>
    /// The drone on display, which can differ from the equipped one returned by
    /// SaveManager.CurDrone.
    /// </summary>
    private int m_droneID;
    /// <summary>
    /// The saved level for an owned drone, or 1 as a preview for one not yet owned.
    /// </summary>
    private int m_level;
    /// <summary>
    /// Purchase price from the "uac_price" column. Only RefreshCost writes it, and only on its
    /// not-owned path; Buy compares diamonds against it.
    /// </summary>
    private int m_cost;

    /// <summary>
    /// Cost row for m_level. RefreshUI replaces it only when the shown drone is owned, so for an
    /// unowned drone it still holds the previous row.
    /// </summary>
    private ST_DroneLevel m_levelData;
    /// <summary>
    /// Every widget is found by a fixed hierarchy path. If a child is renamed, Find returns null
    /// and the chained GetComponent or gameObject access throws, so these paths must match the
    /// prefab.
    /// </summary>
    private void Awake()
    {
        m_buyButton = transform.Find("Panel/BuyButton").GetComponent<Button>();
        m_equipButton = transform.Find("Panel/EquipButton").GetComponent<Button>();
        m_allButton = transform.Find("Panel/AllButton").GetComponent<Button>();
        m_dollarBuyButton = transform.Find("Panel/DollarBuyButton").GetComponent<Button>();
        m_skillPanelButton = transform.Find("Panel/InfoPanel/SkillButton").GetComponent<Button>();
        m_perkPanelButton = transform.Find("Panel/InfoPanel/PerkButton").GetComponent<Button>();
        m_goldUpgradeButton = transform.Find("Panel/InfoPanel/SkillPanel/BottmBG/GoldUpgradeButton").GetComponent<Button>();
        m_diamondUpgradeButton = transform.Find("Panel/InfoPanel/SkillPanel/BottmBG/DiamondUpgradeButton").GetComponent<Button>();

        m_titleText = transform.Find("Panel/DronePanel/Title").GetComponent<Text>();
        m_droneLvText = transform.Find("Panel/DronePanel/LevelText").GetComponent<Text>();
        m_droneDesText = transform.Find("Panel/Des/Text").GetComponent<Text>();
        m_skillNameText = transform.Find("Panel/InfoPanel/SkillPanel/Skill/Name").GetComponent<Text>();
        m_skillLvText = transform.Find("Panel/InfoPanel/SkillPanel/Skill/Level").GetComponent<Text>();
        m_skillInfoText = transform.Find("Panel/InfoPanel/SkillPanel/Skill/Info").GetComponent<Text>();
        m_skillCurDesText = transform.Find("Panel/InfoPanel/SkillPanel/CurText").GetComponent<Text>();
        m_skillNextDesText = transform.Find("Panel/InfoPanel/SkillPanel/NextText").GetComponent<Text>();
        m_dronePriceText = transform.Find("Panel/BuyButton/Num").GetComponent<Text>();
        m_goldUpgradeNumText = transform.Find("Panel/InfoPanel/SkillPanel/BottmBG/GoldUpgradeButton/Num").GetComponent<Text>();
        m_diamondUpgradeNumText = transform.Find("Panel/InfoPanel/SkillPanel/BottmBG/DiamondUpgradeButton/Num").GetComponent<Text>();
        m_skillButtonText = transform.Find("Panel/InfoPanel/SkillButton/Text").GetComponent<Text>();
        m_perkButtonText = transform.Find("Panel/InfoPanel/PerkButton/Text").GetComponent<Text>();
        m_skillImage = transform.Find("Panel/InfoPanel/SkillPanel/Skill/SkillImage").GetComponent<Image>();
        m_skillButtonImage = transform.Find("Panel/InfoPanel/SkillButton").GetComponent<Image>();
        m_perkButtonImage = transform.Find("Panel/InfoPanel/PerkButton").GetComponent<Image>();

        m_itemGetGo = transform.FindChild("Panel/ItemGetUi").gameObject;

        m_skillPanel = transform.Find("Panel/InfoPanel/SkillPanel").gameObject;
        m_perkPanel = transform.Find("Panel/InfoPanel/PerkPanel").gameObject;



        m_equipped = transform.Find("Panel/Equipped").gameObject;
        m_locked = transform.Find("Panel/Locked").gameObject;
        m_bottmBG = transform.Find("Panel/InfoPanel/SkillPanel/BottmBGImage").gameObject;
        m_consumeText = transform.Find("Panel/InfoPanel/SkillPanel/ConsumeText").gameObject;
        m_noMatter = transform.Find("Panel/InfoPanel/SkillPanel/noMaters").gameObject;
        m_lock = transform.Find("Panel/InfoPanel/SkillPanel/LockImage").gameObject;
        m_max = transform.Find("Panel/InfoPanel/SkillPanel/MaxImage").gameObject;

        // Builds names such as "Panel/Drone1Button" and "Perk1" through "Perk3", tying slot i to
        // the 1-based child name.
        for (int i = 0; i < 3; i++)
        {
            m_droneButton[i] = transform.Find("Panel/Drone" + (i + 1) + "Button").GetComponent<Button>();
            m_drone_ef[i] = transform.Find("Panel/Drone" + (i + 1) + "Button" + "/uief_wurenji_xuanzhong").gameObject;
            m_perks[i] = transform.Find("Panel/InfoPanel/PerkPanel/" + "Perk" + (i + 1)).GetComponent<DronePerk>();
        }

       

        m_modelPos = transform.Find("Panel/Model").transform;

        m_horizontallGrid = transform.Find("Panel/InfoPanel/SkillPanel/grid").GetComponent<HorizontalLayoutGroup>();
        m_uiController = transform.Find("Panel/UIDroneController").GetComponent<DrogDroneController>();
        m_audio = GetComponent<AudioSource>();
        // One upgrade particle instance is made per panel, parented here and left inactive. The
        // upgrade methods activate and play it, and OnDisable deactivates it again.
        GameObject obj = Instantiate(UpgradeEffectPrefab) as GameObject;
        obj.transform.SetParent(transform);
        m_upgradeParticle = obj.GetComponent<ParticleSystem>();
        obj.transform.localPosition = new Vector3(-200, 35, -160);
        obj.SetActive(false);
    }

    private void OnEnable()
    {

        // RefreshUI must run before LoadModel, because LoadModel reads the m_droneID it sets. An
        // id of 0 becomes drone 101 inside RefreshUI.
        RefreshUI(SaveManager.Instance.CurDrone());
        SwitchPanel(DronePanel.Skill);
        LoadModel();


        m_itemGetGo.SetActive(false);

        // Target events are bound to this transform. The global PLAYERDATACHANGE event re-runs
        // RefreshCost so price colours follow the player's gold and diamonds.
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, OnBackMain);
        vp_TargetEvent<int>.Register(transform, EventName.REFRESH_DRONE, RefreshUI);
        vp_TargetEvent.Register(transform, EventName.LOAD_DRONE, LoadModel);
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshCost);
        vp_GlobalEvent<int>.Register(EventName.ITEMSOURCEOFGETOPEN, ShowItemSourceOfGet);


        // Listeners are added on every enable. OnDisable clears them with RemoveAllListeners, so
        // repeated open and close cycles do not stack duplicate handlers.
        m_droneButton[0].onClick.AddListener(() => { SwitchDrone(101); });
        m_droneButton[1].onClick.AddListener(() => { SwitchDrone(201); });
        m_droneButton[2].onClick.AddListener(() => { SwitchDrone(202); });
        m_buyButton.onClick.AddListener(Buy);
        m_dollarBuyButton.onClick.AddListener(DollarBuy);
        m_equipButton.onClick.AddListener(Equip);
        m_skillPanelButton.onClick.AddListener(()=>{ SwitchPanel(DronePanel.Skill); });
        m_perkPanelButton.onClick.AddListener(() => { SwitchPanel(DronePanel.Perk); });
        m_goldUpgradeButton.onClick.AddListener(GoldUpgrade);
        m_diamondUpgradeButton.onClick.AddListener(DiamondUpgrade);
    }

    /// <summary>
    /// Mirrors OnEnable one for one, so that no handler fires while the panel is hidden.
    /// </summary>
    private void OnDisable()
    {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, OnBackMain);
        vp_TargetEvent<int>.Unregister(transform, EventName.REFRESH_DRONE, RefreshUI);
        vp_TargetEvent.Unregister(transform, EventName.LOAD_DRONE, LoadModel);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshCost);
        vp_GlobalEvent<int>.Unregister(EventName.ITEMSOURCEOFGETOPEN, ShowItemSourceOfGet);


        m_droneButton[0].onClick.RemoveAllListeners();
        m_droneButton[1].onClick.RemoveAllListeners();
        m_droneButton[2].onClick.RemoveAllListeners();
        m_buyButton.onClick.RemoveAllListeners();
        m_dollarBuyButton.onClick.RemoveAllListeners();
        m_equipButton.onClick.RemoveAllListeners();
        m_skillPanelButton.onClick.RemoveAllListeners();
        m_perkPanelButton.onClick.RemoveAllListeners();
        m_goldUpgradeButton.onClick.RemoveAllListeners();
        m_diamondUpgradeButton.onClick.RemoveAllListeners();
        // Leaves the effect inactive until the next upgrade turns it on.
        m_upgradeParticle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Materials are checked before gold. Only when both suffice are materials consumed and the
    /// level saved as m_level + 1. Missing gold opens the gold gift offer and missing materials
    /// opens a dialog; in both cases the level is unchanged.
    /// </summary>
    void GoldUpgrade()
    {
        if (DroneLevelManager.Instance.IsMaterEnough(m_levelData))
        {
            if (DroneLevelManager.Instance.IsGoldEnough((int)m_levelData.NeedGold))
            {
                DroneLevelManager.Instance.CostMater(m_levelData);
                SaveManager.Instance.SaveDroneData(m_droneID, m_level + 1);
                DataReportManager.instance.GunStarUp(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 0, m_level + 1, m_level + 1);
                AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
                // The reported balance is current gold minus the cost. For example, 5000 gold with
                // NeedGold 1200 reports 3800.
                DataReportManager.instance.useGold(139, (int)m_levelData.NeedGold, (int)PlayerDataManager.GetInstance().GoldMoney - (int)m_levelData.NeedGold);
                m_upgradeParticle.gameObject.SetActive(true);
                m_upgradeParticle.Play();
                // Re-reads the saved level, so m_level, m_levelData, the materials and the prices
                // all move to the next level.
                RefreshUI(m_droneID);
            }
            else
            {

                // The flag is set before the gift popup opens.
                PresentModel.m_isDeficiency = true;
                PopUiManager.GetInstance().ShowGoldGift();
                // Reports the current level, not the level that failed to be reached.
                DataReportManager.instance.IntensifyCardPoint(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 0, m_level);
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(591));
        }
    }
    /// <summary>
    /// Checks only diamonds and consumes no materials. RefreshCost hides this button when
    /// NeedDiamond is -1.
    /// </summary>
    void DiamondUpgrade()
    {
        Debug.Log("+++ DroneUI.DiamondUpgrade");
        if (DroneLevelManager.Instance.IsDiamondEnough((int)m_levelData.NeedDiamond))
        {
            SaveManager.Instance.SaveDroneData(m_droneID, m_level + 1);
            DataReportManager.instance.GunStarUp(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 0, m_level + 1, m_level + 1);
            DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_DroneDiamondUp, (int)m_levelData.NeedDiamond, (int)PlayerDataManager.GetInstance().Diamonds - (int)m_levelData.NeedDiamond);
            AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
            m_upgradeParticle.gameObject.SetActive(true);
            m_upgradeParticle.Play();
            RefreshUI(m_droneID);
        }
        else
        {

            // Passes the required diamond amount to the gift popup.
            PopUiManager.GetInstance().ShowDiamondGift((int)m_levelData.NeedDiamond);
            DataReportManager.instance.IntensifyCardPoint(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 0, m_level);
        }
    }
    /// <summary>
    /// On success the drone is initialised in the save. The screen then redraws CurDrone, the
    /// equipped drone, rather than m_droneID.
    /// </summary>
    void Buy()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        if (DroneLevelManager.Instance.IsDiamondEnough(m_cost))
        {

            SaveManager.Instance.IntializeDrone(m_droneID);
            DataReportManager.instance.BuyGun(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 60);

            RefreshUI(SaveManager.Instance.CurDrone());

        }
        else
        {
            // When diamonds fall short, 201 opens the diamond gift for its price and 202 starts an
            // SDK shop purchase. Any other id does nothing.
            if (m_droneID == 201)
            {
                PopUiManager.GetInstance().ShowDiamondGift(m_cost);
            }
            else if (m_droneID == 202)
            {
                BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_Drone3, "0", EN_PAYMENT.SDK);
            }
            
        }
    }

    /// <summary>
    /// Always starts the e_Drone3 SDK purchase, whatever m_droneID is. RefreshUI shows this button
    /// only for drone 202 while it is unowned. The purchase report is sent right after the ShopBuy
    /// call.
    /// </summary>
    void DollarBuy()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_Drone3, "0", EN_PAYMENT.SDK);
        DataReportManager.instance.BuyGun(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 60);

    }

    /// <summary>
    /// Sets the shown drone to a level equal to the row count of uac_lvup_cost, with the same
    /// report, sound and effect as a normal upgrade.
    /// </summary>
    void DroneToMax()
    {
        int maxLevel = uac_lvup_cost.Instance().num();

        SaveManager.Instance.SaveDroneData(m_droneID, maxLevel);
        DataReportManager.instance.GunStarUp(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 0, maxLevel, maxLevel);
        AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
        m_upgradeParticle.gameObject.SetActive(true);
        m_upgradeParticle.Play();
        RefreshUI(m_droneID);
    }

    /// <summary>
    /// Toggles the two badges directly instead of calling RefreshUI. The other drones' badges are
    /// redrawn the next time they are shown.
    /// </summary>
    void Equip()
    {
        SaveManager.Instance.SaveCurDrone(m_droneID);
        m_equipped.SetActive(true);
        m_equipButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-selecting the drone already shown returns early, which avoids rebuilding its model.
    /// </summary>
    void SwitchDrone(int _droneID)
    {
        if (m_droneID == _droneID)
            return;
        RefreshUI(_droneID);
        SwitchPanel(DronePanel.Skill);
        LoadModel();
    }

    /// <summary>
    /// SwitchDrone and OnEnable both call this with Skill, so every drone change lands on the skill
    /// tab.
    /// </summary>
    void SwitchPanel(DronePanel _panel)
    {
        switch (_panel)
        {
            case DronePanel.Skill:
                m_skillPanel.SetActive(true);
                m_perkPanel.SetActive(false);
                SwitchLogoState(true);
                break;
            case DronePanel.Perk:
                m_skillPanel.SetActive(false);
                m_perkPanel.SetActive(true);
                SwitchLogoState(false);
                break;
        }
    }

    /// <summary>
    /// The active tab gets the light sprite and black label, and the other tab gets the dark sprite
    /// and white label.
    /// </summary>
    void SwitchLogoState(bool _skillPanel)
    {
        if (_skillPanel)
        {

            m_skillButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonLight");
            m_perkButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonDark");

            m_skillButtonText.color = new Color(0f, 0f, 0f);
            m_perkButtonText.color = new Color(255f, 255f, 255f);
        }
        else {
            m_skillButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonDark");
            m_perkButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonLight");

            m_skillButtonText.color = new Color(255f, 255f, 255f);
            m_perkButtonText.color = new Color(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// An id outside the three cases leaves all highlights as they were.
    /// </summary>
    void SwitchEf()
    {
        switch (m_droneID)
        {
            case 201:
                m_drone_ef[0].SetActive(false);
                m_drone_ef[1].SetActive(true);
                m_drone_ef[2].SetActive(false);
                break;
            case 202:
                m_drone_ef[0].SetActive(false);
                m_drone_ef[1].SetActive(false);
                m_drone_ef[2].SetActive(true);
                break;
            case 101:
                m_drone_ef[0].SetActive(true);
                m_drone_ef[1].SetActive(false);
                m_drone_ef[2].SetActive(false);
                break;
        }
    }

    void RefreshUI(int _droneID)
    {
        // The cost-table row count serves as the maximum level for hiding the next-level text.
        int maxLevel = uac_lvup_cost.Instance().num();
        m_droneID = _droneID == 0 ? 101 : _droneID;

        // HaveDrone decides both the shown level and, just below, whether level data and materials
        // are loaded.
        m_level = !SaveManager.Instance.HaveDrone(m_droneID)
            ? 1
            : SaveManager.Instance.LoadDroneData(m_droneID);

        SwitchEf();
        // An unowned drone keeps the old m_levelData and pool. RefreshCost's unowned path then
        // hides the grid.
        if (SaveManager.Instance.HaveDrone(m_droneID))
        {
            m_levelData = DroneLevelManager.Instance.GetDroneLevelData(m_level);
            LoadMaters(m_levelData);
        }
        // A buy button appears only for 201 while unowned and the dollar button only for 202 while
        // unowned. An unowned 101 shows m_locked instead of either button.
        m_buyButton.gameObject.SetActive(!SaveManager.Instance.HaveDrone(201) & m_droneID == 201);
        m_dollarBuyButton.gameObject.SetActive(!SaveManager.Instance.HaveDrone(202) && m_droneID == 202);

   
        // For an owned drone exactly one of Equip and Equipped shows. For an unowned drone both
        // are hidden.
        m_equipButton.gameObject.SetActive(SaveManager.Instance.HaveDrone(m_droneID) && m_droneID != SaveManager.Instance.CurDrone());
        m_equipped.SetActive(SaveManager.Instance.HaveDrone(m_droneID) && m_droneID == SaveManager.Instance.CurDrone());
        m_locked.SetActive(!SaveManager.Instance.HaveDrone(m_droneID) && m_droneID == 101);

        // Must follow the m_levelData assignment, because the owned path of RefreshCost reads it.
        RefreshCost();

        string id = m_droneID.ToString();
        m_titleText.text = uac.Instance().getById(id, "uac_name");
        m_droneLvText.text = "Lv." + m_level.ToString();
        m_droneDesText.text = uac.Instance().getById(id, "uac_describe");

        string skillId = uac.Instance().getById(id, "uac_skill_active");
        // The active skill value is the step times the level. With step 0.5 at level 2, curNum is
        // 1, so 201 and 202 show "100%" and 101 shows "1".
        float curNum = uac_skill.Instance().getFloatById(skillId, "uac_skill_active_step") * m_level;
        string addValue = null;
        // For any other id addValue stays null, and the string concatenation below treats null as
        // empty.
        switch (m_droneID)
        {
            case 201:
            case 202:
                addValue = (curNum * 100).ToString() + "%";
                break;
            case 101:
                addValue = curNum.ToString();
                break;
        }
        m_skillNameText.text = ChooseTextHandle.getFontContent(592) + uac_skill.Instance().getById(skillId, "uac_skill_active_name");
        m_skillLvText.text = "Lv." + m_level.ToString(); ;
        
        m_skillInfoText.text = uac_skill.Instance().getById(skillId, "uac_skill_active_describe1") + addValue + uac_skill.Instance().getById(skillId, "uac_skill_active_describe2");
        // The bonus is step × level × 100. With step 0.25 at level 2, the current line reads +50%
        // and the next-level line reads +75%.
        m_skillCurDesText.text = ChooseTextHandle.getFontContent(568) + uac.Instance().getById(id, "uac_skill_reactive_describe") + "+" + uac.Instance().getFloatById(id, "uac_skill_reactive_step") * m_level * 100 + "%";
        m_skillNextDesText.text = ChooseTextHandle.getFontContent(570) + uac.Instance().getById(id, "uac_skill_reactive_describe") + "+" + uac.Instance().getFloatById(id, "uac_skill_reactive_step") * (m_level + 1) * 100 + "%";
        // At or above the cost-table row count, the next-level line is hidden.
        m_skillNextDesText.gameObject.SetActive(m_level < maxLevel);
        string skillIcon = uac_skill.Instance().getById(skillId, "uac_skill_active_ui");
        m_skillImage.sprite = IconManager.Instance.GetSpriteByImgName(skillIcon);
        // Resizes the image to the new sprite's own pixel size.
        m_skillImage.SetNativeSize();

        for (int i = 0; i < m_perks.Length; i++)
        {
            m_perks[i].getData(m_droneID, m_level, i + 1);
        }
    }

    void OnBackMain()
    {
        MainFunc.back();
    }

    /// <summary>
    /// Reuses pooled material rows: all are hidden first, then the first RequsetCount are shown and
    /// rebound. A count of zero or less shows the no-materials note and hides the grid.
    /// </summary>
    void LoadMaters(ST_DroneLevel data)
    {
        m_noMatter.SetActive(data.RequsetCount <= 0);
        m_horizontallGrid.gameObject.SetActive(data.RequsetCount > 0);

        for (int i = 0; i < m_materItems.Count; i++)
        {
            m_materItems[i].gameObject.SetActive(false);
        }
        if (data.RequsetCount == 0)
            return;

        // The first use clones the template RequsetCount times. The template itself stays in the
        // grid and is not put in the pool.
        if (m_materItemPrefab == null)
        {
            m_materItemPrefab = m_horizontallGrid.transform.FindChild("materItem").gameObject;
            
            for (int i = 0; i < data.RequsetCount; i++)
            {
                GameObject materItemGo = Instantiate(m_materItemPrefab) as GameObject;
                EquipMaterItem item = materItemGo.GetComponent<EquipMaterItem>();
                materItemGo.gameObject.SetActive(true);
                materItemGo.transform.SetParent(m_horizontallGrid.transform);
                materItemGo.transform.localPosition = Vector3.zero;
                materItemGo.transform.localRotation = Quaternion.identity;
                materItemGo.transform.localScale = Vector3.one;
                m_materItems.Add(item);
            }
        }
        else if (data.RequsetCount <= m_materItems.Count)
        {
            for (int i = 0; i < data.RequsetCount; i++)
            {
                m_materItems[i].gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < m_materItems.Count; i++)
            {
                m_materItems[i].gameObject.SetActive(true);
            }
            // Creates RequsetCount minus pool-size new rows. For a pool of 2 and a need of 4, i
            // runs 1 and 2, adding two rows for a total of 4.
            for (int i = m_materItems.Count - 1; i < data.RequsetCount - 1; i++)
            {
                GameObject materItemGo = Instantiate(m_materItemPrefab) as GameObject;
                EquipMaterItem item = materItemGo.GetComponent<EquipMaterItem>();
                materItemGo.gameObject.SetActive(true);
                materItemGo.transform.parent = m_horizontallGrid.transform;
                materItemGo.transform.localPosition = Vector3.zero;
                materItemGo.transform.localRotation = Quaternion.identity;
                materItemGo.transform.localScale = Vector3.one;
                m_materItems.Add(item);
            }
        }

        // Row i always shows material entry i, so pool order must match RequsetMaters order.
        for (int i = 0; i < data.RequsetCount; i++)
        {
            m_materItems[i].InitUIByPartDAta(data.RequsetMaters[i]);
        }
    }

    /// <summary>
    /// Owned drones show upgrade prices, turned red when unaffordable. Unowned drones show the
    /// purchase price and the lock image.
    /// </summary>
    void RefreshCost()
    {

        if (SaveManager.Instance.HaveDrone(m_droneID))
        {
            if (m_levelData.NeedGold > PlayerDataManager.GetInstance().GoldMoney)
            {
                // For example, NeedGold 1200 against 1000 gold shows the number in red.
                m_goldUpgradeNumText.text = string.Format( "<color=#ff0000>{0}</color>",m_levelData.NeedGold);
            }
            else
            {
                m_goldUpgradeNumText.text = string.Format("<color=#ffffff>{0}</color>", m_levelData.NeedGold);
            }

            if (m_levelData.NeedDiamond > PlayerDataManager.GetInstance().Diamonds)
            {
                
                m_diamondUpgradeNumText.text = string.Format("<color=#ff0000>{0}</color>", m_levelData.NeedDiamond);
            }
            else
            {
                m_diamondUpgradeNumText.text = string.Format("<color=#ffffff>{0}</color>", m_levelData.NeedDiamond);
            }

            // A NeedDiamond of -1 means no diamond option, so the diamond button is hidden and the
            // gold button moves to the centre position.
            if (m_levelData.NeedDiamond != -1)
            {
                m_diamondUpgradeButton.gameObject.SetActive(true);
                (m_goldUpgradeButton.transform as RectTransform).anchoredPosition = new Vector2(103.5f, 40.4f);
            }
            else
            {
                m_diamondUpgradeButton.gameObject.SetActive(false);
                (m_goldUpgradeButton.transform as RectTransform).anchoredPosition = new Vector2(0, 40.4f);
            }

            // At level 40 or above the gold button and consume text give way to the max marker.
            // The diamond button is governed only by the -1 check above.
            if (m_level >= 40)
            {
                m_goldUpgradeButton.gameObject.SetActive(false);
                m_consumeText.SetActive(false);
                m_noMatter.SetActive(false);
                m_max.SetActive(true);
            }
            else
            {
                m_goldUpgradeButton.gameObject.SetActive(true);
                m_consumeText.SetActive(true);
                m_max.SetActive(false);
            }


            m_lock.SetActive(false);
        }
        else
        {

            // Unowned drones hide every upgrade widget and show the purchase price against current
            // diamonds.
            m_cost = uac.Instance().getIntById(m_droneID.ToString(), "uac_price");
            if (m_cost > PlayerDataManager.GetInstance().Diamonds)
            {
                m_dronePriceText.text = string.Format("<color=#ff0000>{0}</color>", m_cost);
            }
            else
            {
                m_dronePriceText.text = string.Format("<color=#ffffff>{0}</color>", m_cost);
            }
            m_diamondUpgradeButton.gameObject.SetActive(false);
            m_goldUpgradeButton.gameObject.SetActive(false);
            m_horizontallGrid.gameObject.SetActive(false);
            m_consumeText.SetActive(false);
            m_noMatter.SetActive(false);
            m_lock.SetActive(true);
            m_max.SetActive(false);
        }
        // Uses activeInHierarchy, so the background also hides when the skill panel itself is
        // inactive, such as on the perk tab.
        m_bottmBG.SetActive(m_goldUpgradeButton.gameObject.activeInHierarchy);
    }
    /// <summary>
    /// Destroys any previous model first, so only one instance exists under m_modelPos.
    /// </summary>
    void LoadModel()
    {
        
        if (m_drone != null)
        {
            Destroy(m_drone);
            m_drone = null;
        }

        string r  = uac.Instance().getById(m_droneID.ToString(), "uac_prefab");

        // The prefab name comes from the "uac_prefab" column and is loaded from Resources under
        // "actor/player/". If no prefab is found, the method only logs.
        GameObject obj = Resources.Load("actor/player/" + r) as GameObject;

        if (obj != null)
        {
            m_drone = Instantiate(obj) as GameObject;
            m_drone.transform.SetParent(m_modelPos);
            m_drone.transform.localPosition = new Vector3(0, -30, -150);
            m_drone.transform.localEulerAngles = new Vector3(25, 205, 6);
            m_drone.transform.localScale = new Vector3(500f, 500f, 500f);
            // After adding UIDroneController to a model that lacks one, it calls GetController on
            // the drag controller.
            if (!m_drone.gameObject.GetComponent<UIDroneController>() )
            {
                m_drone.gameObject.AddComponent<UIDroneController>();
                m_uiController.GetController();
            }

        }
        else
        {
            Debug.Log("Obj is null !");
        }
    }

    /// <summary>
    /// Removes the model and hides MainFunc.m_gunUi while the ItemGet panel is open.
    /// </summary>
    void ShowItemSourceOfGet(int id)
    {

        if (m_drone != null)
        {
            Destroy(m_drone);
            m_drone = null;
        }
        m_itemGetGo.SetActive(true);
        MainFunc.m_gunUi.SetActive(false);
        ItemGet itemGet = m_itemGetGo.GetComponent<ItemGet>();
        itemGet.setData(id);
        Button closeBtn = itemGet.transform.Find("Panel/Button").GetComponent<Button>();
        // A one-shot close listener restores m_gunUi, removes itself so that repeated opens do not
        // stack handlers, and rebuilds the model from m_droneID.
        closeBtn.onClick.AddListener(()=> {
                MainFunc.m_gunUi.SetActive(true);
                closeBtn.onClick.RemoveAllListeners();
                LoadModel();
            });

    }
}
