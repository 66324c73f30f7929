/*
 * Runs the weapon-skill button: it finds the equipped weapon's skill through SkillManager, shows
 * its icon and cooldown fill, and plays it when released. A click only broadcasts
 * MSG_SKILLRELEASECLICK. The real ReleaseSkill runs when MSG_SKILLRELEASE or SkillReleaseMSG
 * arrives, and it starts the cooldown and calls PlaySkill. The remaining cooldown is mirrored into
 * the SkillInfo each frame and handed back to SkillManager on weapon change, and Refrash later
 * restores it. Other code can read the remaining cooldown through the SKILL_CD return event.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillRelease:MonoBehaviour {
	public float m_skillID = 0;
	private SkillInfo m_skillInfo = null;
	private Image m_progress = null;
	private Image m_icon=null;
	private Button m_ReleaseBT=null;
	/// <summary>
	/// Remaining cooldown in seconds; while above zero it blocks both click and release, and
	/// GetCDTime returns it.
	/// </summary>
	private float m_SkillCD = 0;//cd
	private PlayerData m_playerdata;
	private void Awake(){
		m_icon = transform.Find ("iconImage").GetComponent<Image> ();
		m_progress = transform.Find ("item_progress").GetComponent<Image> ();
		m_ReleaseBT = GetComponent<Button> ();
		m_ReleaseBT.onClick.AddListener (ReleaseSkillClick);
		// Registered in Awake so messages are handled even before Start; OnDestroy removes all
		// three.
		RegisterAllMessage ();
	}
	void RegisterAllMessage(){					
		vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", EventMessageHandle);
		vp_GlobalEvent.Register ("SkillReleaseMSG", ReleaseSkill);
		vp_GlobalEventReturn<float>.Register (EventName.SKILL_CD, GetCDTime);
	}
	private float GetCDTime(){
		return m_SkillCD;
	}
	private void OnDestroy(){
		UnRegisterAllMessage ();
	}
	void UnRegisterAllMessage(){
		vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", EventMessageHandle);
		vp_GlobalEvent.Unregister ("SkillReleaseMSG", ReleaseSkill);
		vp_GlobalEventReturn<float>.Unregister (EventName.SKILL_CD, GetCDTime);
	}
	void Start(){
		m_playerdata = vp_GlobalEventReturn<PlayerData>.Send (EventName.GETPLAYERDATA);
		// The object is activated before Init, which deactivates it again when the weapon has no
		// skill.
		transform.gameObject.SetActive (true);
		if (!Init ()) {
			transform.gameObject.SetActive (false);
			LogSystem.Logger.LogWarning ("Init failed ! Are you sure the weapon has no skill !");
		}
	}
	private bool Init(){
        // Tries GetSkillinfoByList first and falls back to GetSkillInfoByID with the weapon's
        // skill level only when that returns null.
        m_skillInfo = SkillManager.GetInstance().GetSkillinfoByList(m_playerdata.WeaponData.skillID);

        if (m_skillInfo == null)
        {
			m_skillInfo = SkillManager.GetInstance ().GetSkillInfoByID (m_playerdata.WeaponData.skillID,m_playerdata.WeaponData.skillLevel);
		}

		if(m_skillInfo==null){//skill is zero
			transform.gameObject.SetActive (false);
			return false;
		}else{
			transform.gameObject.SetActive (true);
		}
        // The guide events are sent only when a skill was found.
        vp_GlobalEvent<int>.Send("GUIDE_START", 365);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "GunSkillOk", string.Empty);
		Refrash ();
		return true;
	}
    
    /// <summary>
    /// Works like Init but skips the list lookup and sends the guide events after Refrash rather
    /// than before.
    /// </summary>
    private bool GuideInit()
    {
        m_skillInfo = SkillManager.GetInstance().GetSkillInfoByID(m_playerdata.WeaponData.skillID, m_playerdata.WeaponData.skillLevel);

        if (m_skillInfo == null)
        {//skill is zero
            transform.gameObject.SetActive(false);
            return false;
        }
        else
        {
            transform.gameObject.SetActive(true);
        }

        Refrash();
        vp_GlobalEvent<int>.Send("GUIDE_START", 365);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "GunSkillOk", string.Empty);
        return true;
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType,object _arg)//事件管理器
	{
		switch (_msgType) {
		case GameDefine.MessageType.MSG_SKILLRELEASE:	
			ReleaseSkill ();
			break;		
		case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:	
			// Init overwrites m_skillInfo straight away with its own lookup, so the value cast
			// here only affects the null log.
			m_skillInfo=(SkillInfo)_arg;	
			if(m_skillInfo==null){
				Debug.Log ("m_skillInfo is null");
			}
			Init ();
			break;
		case GameDefine.MessageType.MSG_CHANGEWEAPONDONE:
			if (m_skillInfo != null) {
                // Saves the old weapon's remaining cooldown under its skill ID before Init loads
                // the new weapon's skill; Refrash then takes the new skill's stored cooldown.
                SkillManager.GetInstance().SetSkillinfoCDTime(m_skillInfo.m_skill_ID, m_SkillCD);
			}
			Init ();
			break;
        case GameDefine.MessageType.MSG_GUIDECHANGEWEAPONDONE:
            if (m_skillInfo != null)
            {
                SkillManager.GetInstance().SetSkillinfoCDTime(m_skillInfo.m_skill_ID, m_SkillCD);
            }
            GuideInit();
            break;
		}
	}
    // Update is called once per frame
    void Update () {		
		if (PlayerDataManager.GetInstance ().m_IsGameOver==false) {
			if (m_SkillCD > 0 && m_skillInfo != null) {
                m_SkillCD -= Time.deltaTime;
                // Mirrors the countdown into the SkillInfo so Refrash and SetSkillinfoCDTime see
                // the current value.
                m_skillInfo.m_skill_CDTime = m_SkillCD;  //角色切换时,技能CD
				// The fill is remaining over full cooldown, so 3 s left of 12 s gives 0.25.
				m_progress.fillAmount = m_SkillCD / (float)m_skillInfo.m_skill_CD;
			} 		 
		}
	}
	//这里都直接调接口
	void ReleaseSkillClick(){
		if (m_SkillCD > 0) {//cd状态下不能释放
			return;
		}
		// Passes this button's GameObject as the argument and does not start the cooldown; only
		// ReleaseSkill does that.
		vp_GlobalEvent<GameDefine.MessageType,object>.Send("GlobalMessageType",GameDefine.MessageType.MSG_SKILLRELEASECLICK,gameObject);
	}
	void ReleaseSkill(){
		if (m_SkillCD > 0) {//cd状态下不能释放
			return;
		}
		if (m_skillInfo == null) {
			return;
		}
		// The cooldown is set before PlaySkill, so a second release in the same frame is rejected.
		m_SkillCD  = m_skillInfo.m_skill_CD;
		// Only reached once Init has found a skill for the equipped weapon.
		m_skillInfo.m_ReleaseTransform = m_playerdata.transform;
		SkillManager.GetInstance ().PlaySkill (m_skillInfo);
        // The button press is recorded only on levels 9 through 26 inclusive.
        if (GlobalLevelData.Instance.levelNum >= 9 && GlobalLevelData.Instance.levelNum <= 26)
        {
            DataReportManager.instance.RecordFightButton(m_skillInfo.m_skill_name);
        }
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 204);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "GunSkill");
    }
	public void Refrash(){
        if (m_icon != null)
        {
            m_icon.sprite = IconManager.Instance.GetSpriteByImgName(m_skillInfo.mres_skill_icon);
        }
		// Restores the cooldown stored in the SkillInfo, so a skill swapped out mid-cooldown
		// resumes where it left off; m_skillInfo must be non-null here.
		m_SkillCD = m_skillInfo.m_skill_CDTime;	
		m_progress.fillAmount = m_SkillCD / (float)m_skillInfo.m_skill_CD;
     }
}
