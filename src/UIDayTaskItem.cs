/*
 * Displays one daily task of an activity and lets the player claim its reward. Unlike the chapter
 * item, each item maps to a single task at position index, with rewards keyed by index+1. Refresh
 * stores the activity, index and reward list and sets texts, buttons and reward icons. Clicking
 * get requests server time, and OnRquestTime checks that time against the task's condition type,
 * the device's current date and the activity window before marking the task claimed and granting
 * rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDayTaskItem : MonoBehaviour 
{
	private Transform m_trans;

	private Text m_titletext;
	private Text m_desText;

	private GameObject m_reward_1_Go; 
	private Image m_reward_1_bg;
	private Image m_reward_1_IconImage; 
	private Text m_reward_1_Text;

	private GameObject m_reward_2_Go; 
	private Image m_reward_2_bg;
	private Image m_reward_2_IconImage; 
	private Text m_reward_2_Text;

	private GameObject m_weaponShowGo;
	private Image m_weaponIcon;
	private Text m_weaponName;

	private Button m_getButton;
	private Button m_gotButton;
	private Button m_startButton;

	/// <summary>
	/// Stored by Refresh and read by OnRquestTime, so Refresh must run before a claim.
	/// </summary>
	private UDAct m_act;
	private int m_index;
	private List<GameDefine.ObjectInfo> m_awards;

	private void Awake ()
	{
		m_trans = transform;

		m_titletext = m_trans.Find("TitleText").GetComponent<Text>();
		m_desText = m_trans.Find("DesText").GetComponent<Text>();

		m_reward_1_Go = m_trans.Find("RewardItem_1").gameObject;
		m_reward_1_bg = m_trans.Find ("RewardItem_1/Background").GetComponent<Image> ();
		m_reward_1_IconImage = m_trans.Find("RewardItem_1/Icon").GetComponent<Image>();
		m_reward_1_Text = m_trans.Find("RewardItem_1/Text").GetComponent<Text>();

		m_reward_2_Go = m_trans.Find("RewardItem_2").gameObject;
		m_reward_2_bg = m_trans.Find ("RewardItem_2/Background").GetComponent<Image> ();
		m_reward_2_IconImage = m_trans.Find("RewardItem_2/Icon").GetComponent<Image>();
		m_reward_2_Text = m_trans.Find("RewardItem_2/Text").GetComponent<Text>();

		m_weaponShowGo = m_trans.Find ("Weapon").gameObject;
		m_weaponIcon = m_trans.Find ("Weapon/Icon").GetComponent<Image> ();
		m_weaponName = m_trans.Find ("Weapon/Name").GetComponent<Text> ();

		m_getButton = m_trans.Find ("GetButton").GetComponent<Button> ();
		m_gotButton = m_trans.Find ("GotButton").GetComponent<Button> ();
		m_startButton = m_trans.Find ("StartButton").GetComponent<Button> ();

		// Only the get button gets a click handler; the start and got buttons are shown or hidden
		// but not wired.
		m_getButton.onClick.AddListener(GetAward);
	}


	public void Refresh(UDAct act ,int index)
	{ 
		m_act = act;
		m_index = index;

		m_titletext.text = act.m_mission.m_tasks [m_index].m_Name;
		m_desText.text = act.m_mission.m_tasks [m_index].m_Desciption;

        // At most one of the three buttons is visible, for states CanGet, Got and IsGoing; any
        // other state, such as CanStart, hides all three.
        m_getButton.gameObject.SetActive((int)m_act.m_mission.m_tasksStates[m_index] == (int)UDActMission.TaskState.CanGet);
        m_gotButton.gameObject.SetActive((int)m_act.m_mission.m_tasksStates[m_index] == (int)UDActMission.TaskState.Got);
        m_startButton.gameObject.SetActive((int)m_act.m_mission.m_tasksStates[m_index] == (int)UDActMission.TaskState.IsGoing);

		// Reward widgets are hidden up front so an item reused for another task does not keep
		// stale rewards.
		m_reward_1_Go.SetActive(false);
		m_reward_2_Go.SetActive(false);
		m_weaponShowGo.SetActive(false);

		if (act.m_rewards.TryGetValue (index + 1, out m_awards)) 
		{
			for (int i = 0; i < m_awards.Count; i++) 
			{
				GameDefine.ObjectInfo info = m_awards [i];

				// Non-weapon rewards fill the two slots by list position, 0 and 1 only; a weapon
				// at any position shows the weapon panel instead, and the last weapon in the list
				// wins.
				if (info.objectType != GameDefine.EN_ObjectType.ObjectWeapen) 
				{
					if (i == 0) 
					{
						m_reward_1_IconImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId (m_awards [i].objectId);
						m_reward_1_bg.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(m_awards[i].objectType,m_awards[i].objectId);
						m_reward_1_Text.text = "X" + info.objectNum.ToString ();
						m_reward_1_Go.SetActive (true);
					} 
					else if(i == 1)
					{
						m_reward_2_IconImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId (m_awards [i].objectId);
						m_reward_2_bg.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(m_awards[i].objectType,m_awards[i].objectId);
						m_reward_2_Text.text = "X" + info.objectNum.ToString ();
						m_reward_2_Go.SetActive (true);
					}
				} 
				else 
				{
					m_weaponShowGo.SetActive(true);
					m_weaponIcon.sprite = IconManager.Instance.GetSpriteByImgName (wpnConfig.Instance ().getById (m_awards [i].objectId.ToString (), "wpn_config"));
					m_weaponName.text = wpnConfig.Instance ().getById (m_awards [i].objectId.ToString (), "wpn_name");
				}
			}
		}

		m_getButton.interactable = true;
	}

	/// <summary>
	/// The button stays disabled until the server-time callback runs, so repeated taps do not
	/// overlap.
	/// </summary>
	public void GetAward()
	{
		AudioMusicManager.PlayEffectByID("UI_button");
        HttpUtility.Instance.HttpRequestTime(3, false, true, OnRquestTime);
		m_getButton.interactable = false;
    }

    void OnRquestTime(object obj)
    {
        // A null result means the time request failed: the button is re-enabled and message 438 is
        // shown.
        if (obj == null)
        {
            m_getButton.interactable = true;
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(438), false);
        }
        else
        {
            m_getButton.interactable = true;
            DateTime dt = HttpUtility.StrToDateTime((string)obj);
            DateTime current = Convert.ToDateTime(m_act.m_beginTime);
            DateTime current1 = Convert.ToDateTime(m_act.m_endTime);

            // Three checks run in order: the task's condition type against the server time, then
            // the server date against the device's local date, then the inclusive activity window.
            // Failing either of the first two shows message 442; failing the third shows 441.
            if (UDActMgr.CheckNetTimeByTask(m_act.m_mission.m_tasks[m_index].m_cdtType, dt))
            {
                // Compares the server time's date with the device clock's date, so a device set to
                // another day cannot claim.
                if (dt.Date == DateTime.Now.Date)
                {
                    if (DateTime.Compare(dt, current) >= 0 && DateTime.Compare(dt, current1) <= 0)
                    {
                        if ((int)m_act.m_mission.m_tasksStates[m_index] == (int)UDActMission.TaskState.CanGet)
                        {
                            // Marked Got before granting and redrawing, so the refreshed item
                            // shows the got button and a repeat callback fails the CanGet check.
                            m_act.m_mission.m_tasksStates[m_index] = (int)UDActMission.TaskState.Got;

                            for (int i = 0; i < m_awards.Count; i++)
                            {
                                AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i], 11);
                            }

                            int[] weaponIndex = BuyManager.GetInstance().GoodIsHaveWeapon(m_awards);
                            if (weaponIndex.Length > 0)
                            {
                                PushManager.PushWeaponTip(weaponIndex, EN_WEAPONTIPTYPE.e_GetSuccess);
                            }
                            else
                            {
                                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, ChooseTextHandle.getFontContent(439), false);
                            }

                            // Report key is the activity name, an underscore and the task
                            // description, followed by text 440.
                            DataReportManager.instance.RecordFightButton(m_act.m_name + "_" + m_act.m_mission.m_tasks[m_index].m_Desciption + ChooseTextHandle.getFontContent(440));

                        }

                        // The redraw and the task-state refresh follow any in-window response,
                        // claimed or not.
                        Refresh(m_act, m_index);

                        UDActMgr.Instance.RefreshTaskState();
                    }
                    else
                    {
                        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(441), false);
                    }
                    // The player-data change event is sent only after the date check passes, for
                    // both in-window and out-of-window results.
                    vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                }
                else
                {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(442), false);
                }
            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(442), false);
            }
        }

    }
}
