/*
 * Drives the drone's active-skill button. At Start it reads the current drone's skill settings
 * from the uac and uac_skill tables and applies the drone's passive, perk and health/armor bonuses
 * to the player's data once. After that, a click grants a timed active buff. Update counts down
 * two timers: the cooldown drives the progress image fill, and the buff duration, when it expires,
 * removes the buff and hides the effect and text through global events. Start must fetch the
 * player data before GetSkillInfo calls into it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class DroneSkill : MonoBehaviour 
{
    private Image m_progress;
    private Image m_icon;
    private Button m_releaseButton;

    private int m_droneID;
    /// <summary>
    /// Full cooldown length in seconds from the skill table; m_skillCD counts down from it and
    /// their ratio gives the progress fill.
    /// </summary>
    private float m_skillCDTime;
    private float m_skillDuration;
    private float m_activeEffect;
    private float m_passiveEffect;
    /// <summary>
    /// Remaining cooldown; while above zero it blocks ReleaseSkillClick.
    /// </summary>
    private float m_skillCD;//cd
    /// <summary>
    /// Remaining buff time; on the frame it drops to zero or below, the buff is removed.
    /// </summary>
    private float m_skillDur;
    private PlayerData m_playerdata;


    void Awake ()
    {
        m_icon = transform.Find("iconImage").GetComponent<Image>();
        m_progress = transform.Find("item_progress").GetComponent<Image>();
        m_releaseButton = GetComponent<Button>();
        m_releaseButton.onClick.AddListener(ReleaseSkillClick);
    }

    private void GetSkillInfo()
    {
        m_droneID = SaveManager.Instance.CurDrone();

        string SkillID = uac.Instance().getById(m_droneID.ToString(), "uac_skill_active");
        m_skillCDTime = uac_skill.Instance().getFloatById(SkillID, "uac_skill_active_cd");
        m_skillDuration = uac_skill.Instance().getFloatById(SkillID, "uac_skill_active_time");
        int DroneLV = SaveManager.Instance.LoadDroneData(m_droneID);
        // The active effect scales linearly with drone level: a per-level step of 0.05 at level 4
        // gives 0.2.
        m_activeEffect = uac_skill.Instance().getFloatById(SkillID, "uac_skill_active_step") * DroneLV;
        if (m_icon != null)
        {
            string str = uac_skill.Instance().getById(SkillID, "uac_skill_active_fight");
            m_icon.sprite = IconManager.Instance.GetSpriteByImgName(str);
            m_icon.SetNativeSize();
        }

        // These three bonuses are applied once, during Start, and nothing in this class removes
        // them.
        ReleasePassiveSkill();
        AddPerkBuff();
        RaiseBloodAndDefense();
    }

    /// <summary>
    /// 释放无人机被动技能
    /// </summary>
    private void ReleasePassiveSkill()
    {
        m_playerdata.AddDronePassiveBuff();
    }

	/// <summary>
	/// 添加无人机专长增益效果
	/// </summary>
	private void AddPerkBuff()
	{
		// Perks are read from slots 1 to 3 under keys built as DronePerk + drone ID + slot, so
		// drone 201 slot 2 reads DronePerk2012. The first empty slot ends the loop, so any later
		// slots are ignored.
		for(int i=0;i<3;i++)
		{
			string talentId =PlayerPrefs.GetString("DronePerk"+m_droneID.ToString()+(i+1).ToString());
			if(string.IsNullOrEmpty(talentId))
			{
				break;
			}
			m_playerdata.AddDronePerkBuff(talentId);
		}
	}

	/// <summary>
	/// 加成血量和护甲
	/// </summary>
	private void RaiseBloodAndDefense()
	{
		m_playerdata.RaiseBloodAndDefense();
	}

    void Start () 
    {
        // Player data must be fetched before GetSkillInfo, because its bonus calls go through
        // m_playerdata.
        m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);

        GetSkillInfo();
        // The button starts ready, with an empty cooldown overlay.
        m_progress.fillAmount = 0;
    }
	
	void Update () 
    {
        if (!PlayerDataManager.GetInstance().m_IsGameOver)
        {
            // The fill falls from 1 toward 0 as the cooldown runs; with a 20 s cooldown and 5 s
            // left it is 0.25. The last step can leave m_skillCD slightly negative, which still
            // counts as ready.
            if (m_skillCD > 0.00f)
            {
                m_skillCD -= Time.deltaTime;
                m_progress.fillAmount = m_skillCD / m_skillCDTime;
            }
            if (m_skillDur > 0)
            {
                m_skillDur -= Time.deltaTime;
                // Checked right after the decrement so the removal runs once, on the frame the
                // duration crosses zero.
                if (m_skillDur <= 0)
                {
                    m_playerdata.AddDroneActiveBuff(false, m_activeEffect);
                    vp_GlobalEvent<bool, string>.Send(EventName.SHOW_DRONE_SKILL_TEXT, false, string.Empty);
                    vp_GlobalEvent<bool>.Send(EventName.SHOW_DRONE_SKILL_EFFECT, false);
                }
            }
        }
	}

    void ReleaseSkillClick()
    {
        if (m_skillCD>0) 
        {//cd状态下不能释放
			return;
		}
        // Both timers restart together, and the buff is applied with the same m_activeEffect that
        // Update later passes with false to remove it.
        m_skillCD = m_skillCDTime;
        m_skillDur = m_skillDuration;
        m_playerdata.AddDroneActiveBuff(true, m_activeEffect);
        vp_GlobalEvent<bool>.Send(EventName.SHOW_DRONE_SKILL_EFFECT, true);
        // The skill text is only built and shown in debug mode. Drones 201 and 202 insert the
        // effect as a percentage (0.15 becomes 15%), drone 101 inserts the raw value, and any
        // other drone inserts nothing.
        if (FunctionSwitch.m_isDebug)
        {
            string _undercover = null;
            switch (m_droneID)
            {
                case 201:
                case 202:
                    //暴击率
                    _undercover = (m_activeEffect * 100).ToString() + "%";
                    break;
                case 101:
                    //护甲加成  
                    _undercover = m_activeEffect.ToString();
                    break;         
                default:
                    break;
            }
            string _ID = uac.Instance().getById(m_droneID.ToString(), "uac_skill_active");
            string _showTxt = uac_skill.Instance().getById(_ID, "uac_skill_active_describe1") + _undercover + uac_skill.Instance().getById(_ID, "uac_skill_active_describe2")
                +ChooseTextHandle.getFontContent(469) + m_skillDuration.ToString() + ChooseTextHandle.getFontContent(470);
            vp_GlobalEvent<bool, string>.Send(EventName.SHOW_DRONE_SKILL_TEXT, true, _showTxt);
        }
    }

    /// <summary>
    /// Puts the skill into a full cooldown without applying the buff; with a nonzero m_skillCDTime
    /// the fill becomes 1.
    /// </summary>
    public void RefreshFillAmount()
    {
        m_skillCD = m_skillCDTime;
        m_progress.fillAmount = m_skillCD / m_skillCDTime;
    }
}
