/*
 * Acts as the main scene's hub for menu panels, reachable through the static Instance set in
 * Awake. Each Instantiate method creates its panel on first call from a prefab name set in the
 * Inspector and returns the cached object afterwards; InstantiatePrefab loads it from Resources
 * under PreLoadUI and points any Canvas at MainCamera. Start preloads the equip panel through
 * ResourcesMgr, closes the SDK loading screen, and sends two HTTP requests: a time request and a
 * player-state request whose reply sets honor.
 */
using UnityEngine;
using MIRELIX;

public class MainSceneControl : MonoBehaviour
{
    /// <summary>
    /// Assigned as worldCamera on canvases made by InstantiatePrefab and on the preloaded equip
    /// panel.
    /// </summary>
    public Camera MainCamera;
    
    //代码资源
    public string ShopPrefab;                       // 商城

    public string MissionPrefab;                    // 任务

    public string RankPrefab;                       // 排行

    public string ItemPrefab;                       // 道具

    public string EquipPrefab;                      // 装备

    public string WeaponPrefab;                     // 武器

    public string RolePrefab;                       // 角色

    public string LevelPrefab;                      // 关卡

    public string ActivityPrefab;                   // 活动

    public string TurnPrefab;                       // 转盘

    public string GoldenPrefab;                     // 淘金

    public string HonorShopPrefab;                  // 英雄战绩，

    public string PVP_Prefab;                       // pvp唯一入口

    public string BasePrefab;                       // 基地

    public string DronePrefab;                      // 无人机

    public string TurnActPrefab;                    // 转盘活动

    /// <summary>
    /// Each cached panel field stays null until its Instantiate method or load callback fills it,
    /// which keeps each panel single-instance.
    /// </summary>
    private GameObject shopUI;

    private GameObject missionUI;

    private GameObject rankUI;

    private GameObject itemUI;

    private GameObject equipUI;

    private GameObject weaponUI;

    private GameObject roleUI;

    private GameObject levelUI;

    private GameObject ActivityCanvasUI;

    private GameObject TurnCanvasUI;

    private GameObject GoldenCanvasUI;

    private GameObject honorShopUI;

    private GameObject PVP_CanvasUI;

    private GameObject baseUI;

    private GameObject DroneCanvasUI;

    private GameObject TurnActCanvasUI;

    public static MainSceneControl Instance;

    /// <summary>
    /// Added in Awake; the load methods add another ResourcesMgr only if this is null.
    /// </summary>
    MIRELIX.ResourcesMgr m_load = null;

    /// <summary>
    /// Clears the camera, several prefab names and the activity panel through Instance, then
    /// Instance itself, so static callers see null once the scene object is gone.
    /// </summary>
    void OnDestroy()
    {
        MainSceneControl.Instance.MainCamera = null;
        MainSceneControl.Instance.ShopPrefab = null;
        MainSceneControl.Instance.MissionPrefab = null;
        MainSceneControl.Instance.RankPrefab = null;
        MainSceneControl.Instance.ItemPrefab = null;
        MainSceneControl.Instance.EquipPrefab = null;
        MainSceneControl.Instance.WeaponPrefab = null;
        MainSceneControl.Instance.RolePrefab = null;
        MainSceneControl.Instance.LevelPrefab = null;
        MainSceneControl.Instance.ActivityCanvasUI = null;
		MainSceneControl.Instance.PVP_Prefab = null;
        MainSceneControl.Instance.BasePrefab = null;
        MainSceneControl.Instance = null;
    }

	void Awake()
	{
        Instance = this;
		m_load = gameObject.AddComponent<ResourcesMgr>();
	}

    void Start()
    {
        LoadEquipCanvasUI();
        SdkManager.GetInstance().closeGameLoading();

        GetHonor();

        HttpUtility.Instance.HttpRequestTime((uint)httpRequestSource.ENUM_UI_RUSH_TO_GAMESTART
                , false, false, OnRquestTime);
    }

    /// <summary>
    /// A null reply empties ServerAdress.AllAddress; any other reply leaves it as is.
    /// </summary>
    private void OnRquestTime(object obj)
    {
        if (null == obj)
        {
            ServerAdress.AllAddress = string.Empty;
        }        
    }

    /// <summary>
    /// Does nothing while the saved UID is 0; otherwise sends the UID with the current weapon and
    /// defense power, and OnGetHonor applies the reply.
    /// </summary>
    void GetHonor()
    {
        int uid = SaveManager.Instance.GetUID();
        if (0 == uid)
        {
            return;
        }

        uint cmd = 100016u;
        pvp.GetPlayerStateReq get = new pvp.GetPlayerStateReq();
        get.uid = uid;
        get.attack = PVP_PublicMethod.GetWeaponPower();
        get.defend = PVP_PublicMethod.GetDefensePower();

        HttpUtility.Instance.HttpRequest((uint)httpRequestSource.ENUM_UI_GET_HONOR, false, false, cmd, get, OnGetHonor);
    }

    void OnGetHonor(uint cmd, byte[] content)
    {
        pvp.GetPlayerStateRes rsp =
                    Network.PackCodec.Deserialize<pvp.GetPlayerStateRes>(content);

        // A null result leaves honor unchanged.
        if(null != rsp)
        {
            CurrencyManager.Instance.SetHonor(rsp.player.honor, 48);
        }
    }

    void LoadEquipCanvasUI()
    {
        if (m_load == null)
        {
            m_load = gameObject.AddComponent<ResourcesMgr>();
        }
        // Skips the load when the equip panel already exists, for instance if InstantiateEquip ran
        // first.
        if (equipUI == null)
        {
            m_load.LoadSyn("PreLoadUI/NewEquipCanvas", LoadEquipCanvassuccess);
        }
    }

    /// <summary>
    /// The clone is shared with MainFunc.m_equipMenu and hidden, and PLAYERDATACHANGE is sent only
    /// once the panel exists.
    /// </summary>
    private void LoadEquipCanvassuccess(object _target)
    {
        this.equipUI = UnityEngine.Object.Instantiate((GameObject)_target) as GameObject; ;
        MainFunc.m_equipMenu = this.equipUI;
        this.equipUI.GetComponent<Canvas>().worldCamera = MainCamera;
        this.equipUI.SetActive(false);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    void LoadActivityCanvasUI()
    {
        if (m_load == null)
        {
            m_load = gameObject.AddComponent<ResourcesMgr>();
        }
        // Same lazy pattern as the equip preload; the activity panel is created hidden.
        if (ActivityCanvasUI == null)
        {
            m_load.LoadSyn("mainUI/ActivityCanvas", LoadActivityCanvasUIsuccess);
        }
    }

    private void LoadActivityCanvasUIsuccess(object _target)
    {
        this.ActivityCanvasUI = UnityEngine.Object.Instantiate((GameObject)_target) as GameObject;
        this.ActivityCanvasUI.SetActive(false);
    }

    /// <summary>
    /// Like each Instantiate method below: calls ShowShieldPanel(1.0f), creates the panel once and
    /// returns the cached object, which is null if the prefab name is null.
    /// </summary>
    public GameObject InstantiateActivity()
    {
        ShowShieldPanel(1.0f);
        if (ActivityCanvasUI == null)
        {
            ActivityCanvasUI = InstantiatePrefab(ActivityPrefab);
        }
        return ActivityCanvasUI;
    }

    public GameObject InstantiateShop()
    {
        ShowShieldPanel(1.0f);
        if (this.shopUI == null)
        {
            this.shopUI = InstantiatePrefab(ShopPrefab);
        }
        return this.shopUI;
    }

    public GameObject InstantiateHonorShop()
    {
        ShowShieldPanel(1.0f);
        if (this.honorShopUI == null)
        {
            this.honorShopUI = InstantiatePrefab(HonorShopPrefab);
        }
        return this.honorShopUI;
    }

    public GameObject InstantiateMission()
    {
        ShowShieldPanel(1.0f);
        if (this.missionUI == null)
        {
            this.missionUI = InstantiatePrefab(MissionPrefab);
        }
        return this.missionUI;
    }

    public GameObject InstantiateRank()
    {
        ShowShieldPanel(1.0f);
        if (this.rankUI == null)
        {
            this.rankUI = InstantiatePrefab(RankPrefab);
        }
        return this.rankUI;
    }

    public GameObject InstantiateItem()
    {
        ShowShieldPanel(1.0f);
        if (this.itemUI == null)
        {
            this.itemUI = InstantiatePrefab(ItemPrefab);
        }
        return this.itemUI;
    }

    public GameObject InstantiateEquip()
    {
        ShowShieldPanel(1.0f);
        // Shares equipUI with the Start preload, so once that callback has run this returns the
        // preloaded panel rather than creating a second one.
        if (this.equipUI == null)
        {
            this.equipUI = InstantiatePrefab(EquipPrefab);
        }
        return this.equipUI;
    }

    public GameObject InstantiateWeapon()
    {
        ShowShieldPanel(1.0f);
        if (this.weaponUI == null)
        {
            this.weaponUI = InstantiatePrefab(WeaponPrefab);
        }
        return this.weaponUI;
    }

    public GameObject InstantiateRole()
    {
        ShowShieldPanel(1.0f);
        if (this.roleUI == null)
        {
            this.roleUI = InstantiatePrefab(RolePrefab);
        }
        return this.roleUI;
    }

    public GameObject InstantiateLevel()
    {

        ShowShieldPanel(1.0f);
        if (this.levelUI == null)
        { 
            this.levelUI = InstantiatePrefab(LevelPrefab);
            // Activated only when first created; later calls return the cached panel in whatever
            // state it was left.
            this.levelUI.SetActive(true);
        }
        return this.levelUI;
    }

    public GameObject InstantiateTurn()
    {
        ShowShieldPanel(1.0f);
        if (TurnCanvasUI == null)
        {
            TurnCanvasUI = InstantiatePrefab(TurnPrefab);
            // Turn, TurnAct and Drone panels start hidden, unlike Level and Golden.
            TurnCanvasUI.SetActive(false);
        }
        return TurnCanvasUI;
    }

    public GameObject InstantiateTurnAct()
    {
        ShowShieldPanel(1.0f);
        if (TurnActCanvasUI == null)
        {
            TurnActCanvasUI = InstantiatePrefab(TurnActPrefab);
            TurnActCanvasUI.SetActive(false);
        }
        return TurnActCanvasUI;
    }

    public GameObject InstantiateGolden()
    {
        ShowShieldPanel(1.0f);
        if (GoldenCanvasUI == null)
        {
            GoldenCanvasUI = InstantiatePrefab(GoldenPrefab);
            // Scale is reset to one before showing.
            GoldenCanvasUI.transform.localScale = Vector3.one;
            GoldenCanvasUI.SetActive(true);
        }
        return GoldenCanvasUI;
    }

    public GameObject InstantiatePVP()
    {
        ShowShieldPanel(1.0f);
        if (PVP_CanvasUI == null)
        {
            PVP_CanvasUI = InstantiatePrefab(PVP_Prefab);
        }
        return PVP_CanvasUI;
    }

    public GameObject InstantiateBase()
    {
        ShowShieldPanel(1.0f);
        if (baseUI == null)
        {
            baseUI = InstantiatePrefab(BasePrefab);
        }
        return baseUI;
    }

    public GameObject InstantiateDrone()
    {
        ShowShieldPanel(1.0f);
        if (DroneCanvasUI == null)
        {
            DroneCanvasUI = InstantiatePrefab(DronePrefab);
            DroneCanvasUI.SetActive(false);
        }
        return DroneCanvasUI;
    }

    /// <summary>
    /// A null name returns null; otherwise "PreLoadUI/" is prefixed, e.g. "Foo" loads
    /// "PreLoadUI/Foo", and a root without a Canvas is returned without a camera.
    /// </summary>
    GameObject InstantiatePrefab(string prefab)
    {
        if (prefab == null) return null;
        GameObject obj = UnityEngine.Object.Instantiate(Resources.Load(string.Format("PreLoadUI/{0}", prefab))) as GameObject;
        Canvas canvas = obj.GetComponent<Canvas>();
        if(null == canvas)
        {
            return obj;
        }
        canvas.worldCamera = MainCamera;
        return obj;
    }

    public void ShowShieldPanel(float time)
    {
    }

    public void DisableShieldPanel()
    {
    }

    /// <summary>
    /// Logs each time the component is enabled.
    /// </summary>
    void OnEnable()
    {
        Debug.Log("+++ MainSceneControl.OnEnable");
    }
}
