/*
 * Displays one chapter of a two-task activity mission and lets the player claim its reward.
 * Refresh binds the item to an activity and a chapter slot. It reads the pair of tasks at
 * positions index*2 and index*2+1 and the reward list keyed by index+1, then sets texts, reward
 * icons and button visibility from their states. Clicking the get button requests server time, and
 * the callback checks that time against the activity's begin and end times, marks both tasks
 * claimed, grants the cached rewards and redraws. Refresh must run before a claim, because the
 * callback reads the activity, slot and reward list it stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using BestHTTP;

public class UIChapterItem : MonoBehaviour 
{
	private Transform m_trans;

	private Text m_titletext;
	private Text m_task_1_TitleText;
	private Text m_task_1_ContentText;
	private Text m_task_1_NumText;
	private Text m_task_2_TitleText;
	private Text m_task_2_ContentText;
	private Text m_task_2_NumText;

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
	/// Set by Refresh and read by the claim callbacks; m_index is a chapter slot, not a task
	/// position, so slot 2 covers tasks 4 and 5.
	/// </summary>
	private UDAct m_act;
	private int m_index;
	/// <summary>
	/// Reward list for this chapter as fetched in Refresh; a claim grants exactly these entries, so
	/// it uses whatever was last displayed.
	/// </summary>
	private List<GameDefine.ObjectInfo> m_awards;

	/// <summary>
	/// Each child is looked up by a fixed path under this object; a renamed or missing child makes
	/// Find return null, and the following GetComponent or gameObject access throws. The click
	/// listener is added here once, so the get button calls GetAward for the life of the item.
	/// </summary>
	private void Awake ()
	{
		m_trans = transform;

        m_titletext = m_trans.Find("TitleText").GetComponent<Text>();
		m_task_1_TitleText = m_trans.Find("TaskItem_1/TitleText").GetComponent<Text>();
        m_task_1_ContentText = m_trans.Find("TaskItem_1/ContentText").GetComponent<Text>();
		m_task_1_NumText = m_trans.Find("TaskItem_1/NumText").GetComponent<Text>();
		m_task_2_TitleText = m_trans.Find("TaskItem_2/TitleText").GetComponent<Text>();
        m_task_2_ContentText = m_trans.Find("TaskItem_2/ContentText").GetComponent<Text>();
		m_task_2_NumText = m_trans.Find("TaskItem_2/NumText").GetComponent<Text>();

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

		m_getButton.onClick.AddListener(GetAward);
	}


	public void Refresh(UDAct act ,int index)
	{ 
		m_act = act;
		m_index = index;

        // Title is localized text 431, the chapter number of the first task of the pair, then text
        // 432.
        m_titletext.text = ChooseTextHandle.getFontContent(431) + m_act.m_mission.m_tasks[index * 2].m_chapter + ChooseTextHandle.getFontContent(432);

		m_task_1_TitleText.text = ChooseTextHandle.getFontContent(433) + m_act.m_mission.m_tasks[index * 2].m_chapterCount;
        m_task_2_TitleText.text = ChooseTextHandle.getFontContent(433) + m_act.m_mission.m_tasks[index * 2 + 1].m_chapterCount;

        // Only the first task's state is checked here: when it is CanStart, both tasks show
        // placeholder text 434, and the progress numbers keep their previous values because this
        // branch does not rewrite them.
        if ((int)act.m_mission.m_tasksStates[index * 2] == (int)UDActMission.TaskState.CanStart)
		{
            m_task_1_ContentText.text = ChooseTextHandle.getFontContent(434);
            m_task_2_ContentText.text = ChooseTextHandle.getFontContent(434);
		}
		else
		{
			// Progress reads as current count over the task's target, e.g. a count of 3 against a
			// target of 5 gives "3/5".
			string num_1 = m_act.m_mission.m_taskCount[index * 2] + "/" + m_act.m_mission.m_tasks[index * 2].m_cdtCount;
			string num_2 = m_act.m_mission.m_taskCount[index * 2 + 1] + "/" + m_act.m_mission.m_tasks[index * 2 + 1].m_cdtCount;

			m_task_1_ContentText.text = m_act.m_mission.m_tasks[index * 2].m_Desciption;
			m_task_2_ContentText.text = m_act.m_mission.m_tasks[index * 2 + 1].m_Desciption;

			m_task_1_NumText.text = num_1;
			m_task_2_NumText.text = num_2;
		}

        // Progress numbers are shown for both tasks when either one is in progress, and hidden
        // together otherwise.
        if ((int)m_act.m_mission.m_tasksStates[index * 2] == (int)UDActMission.TaskState.IsGoing ||
            (int)m_act.m_mission.m_tasksStates[index * 2 + 1] == (int)UDActMission.TaskState.IsGoing)
		{
			m_task_1_NumText.gameObject.SetActive(true);
			m_task_2_NumText.gameObject.SetActive(true);
		}
		else
		{
			m_task_1_NumText.gameObject.SetActive(false);
			m_task_2_NumText.gameObject.SetActive(false);
		}

        // The start button follows only the second task, while get and got need both tasks in the
        // same state; with the first task CanGet and the second IsGoing, only the start button
        // appears.
        m_startButton.gameObject.SetActive((int)m_act.m_mission.m_tasksStates[index * 2 + 1] == (int)UDActMission.TaskState.IsGoing);
        m_getButton.gameObject.SetActive((int)m_act.m_mission.m_tasksStates[index * 2] == (int)UDActMission.TaskState.CanGet &&
                                         (int)m_act.m_mission.m_tasksStates[index * 2 + 1] == (int)UDActMission.TaskState.CanGet);
        m_gotButton.gameObject.SetActive((int)m_act.m_mission.m_tasksStates[index * 2] == (int)UDActMission.TaskState.Got &&
                                         (int)m_act.m_mission.m_tasksStates[index * 2 + 1] == (int)UDActMission.TaskState.Got);

		// Both times are reduced to yyyyMMdd integers so the test compares calendar days in local
		// device time and ignores the time of day.
		string str01 = System.DateTime.Now.ToString ("yyyyMMdd");
		string str02 = act.m_mission.m_chapterTime.ToString("yyyyMMdd");

		if (int.Parse (str01) == int.Parse (str02)) 
		{
			// On that day, the chapter that matches the mission's current chapter index overrides
			// its title and both task texts with text 431, the chapter number and text 437;
			// chapter 1 is excluded.
			if (m_act.m_mission.m_chapterIndex == m_act.m_mission.m_tasks [index * 2].m_chapter && m_act.m_mission.m_chapterIndex != 1) 
			{
                m_titletext.text = ChooseTextHandle.getFontContent(431) + m_act.m_mission.m_tasks[index * 2].m_chapter + ChooseTextHandle.getFontContent(437);

                m_task_1_ContentText.text = ChooseTextHandle.getFontContent(431) + m_act.m_mission.m_tasks [index * 2].m_chapter + ChooseTextHandle.getFontContent(437);
                m_task_2_ContentText.text = ChooseTextHandle.getFontContent(431) + m_act.m_mission.m_tasks [index * 2].m_chapter + ChooseTextHandle.getFontContent(437);
			}
		}

		// All reward widgets are hidden first so a reused item does not keep rewards from a
		// previous chapter.
		m_reward_1_Go.SetActive(false);
		m_reward_2_Go.SetActive(false);
		m_weaponShowGo.SetActive(false);

		// Rewards are keyed one-based by chapter slot: slot 0 reads key 1.
		if(m_act.m_rewards.TryGetValue(index + 1,out m_awards))
		{
			for(int i = 0; i < m_awards.Count;i ++)
			{
				GameDefine.ObjectInfo info = m_awards[i];

				// Non-weapon entries fill slots by list position, so only positions 0 and 1 are
				// displayed and later ones are skipped; a weapon at position 0 leaves reward slot
				// 1 hidden. Any weapon entry shows the weapon panel, and when there are several,
				// the last one's icon and name remain.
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
					// Weapon icon name and display name both come from the weapon config, looked
					// up by the weapon's id as a string.
					m_weaponIcon.sprite = IconManager.Instance.GetSpriteByImgName (wpnConfig.Instance ().getById (m_awards [i].objectId.ToString (), "wpn_config"));
					m_weaponName.text = wpnConfig.Instance ().getById (m_awards [i].objectId.ToString (), "wpn_name");
				}
			}
		}

		// Re-enables the button in case an earlier claim attempt left it disabled.
		m_getButton.interactable = true;
	}

	/// <summary>
	/// Claiming is gated on server time rather than the device clock; the button stays disabled
	/// until OnRquestTime runs, so repeated clicks do not send overlapping requests.
	/// </summary>
	public void GetAward()
	{
		AudioMusicManager.PlayEffectByID("UI_button");
        HttpUtility.Instance.HttpRequestTime(3, false, true, OnRquestTime);
		m_getButton.interactable = false;
    }

    /// <summary>
    /// Receives the server time as a string, or null when it could not be obtained; on null, the
    /// button is re-enabled and message 438 shown with no state change.
    /// </summary>
    void OnRquestTime(object obj)
    {
        if(obj == null)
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
            // The activity window is inclusive at both ends: a server time equal to m_beginTime or
            // m_endTime passes.
            if (DateTime.Compare(dt, current) >= 0 && DateTime.Compare(dt, current1) <= 0)
            {
                // States switch to Got before rewards are granted and before the redraw, so the
                // following Refresh shows the got button and a second callback for this chapter
                // fails this check.
                if ((int)m_act.m_mission.m_tasksStates[m_index * 2] == (int)UDActMission.TaskState.CanGet &&
                    (int)m_act.m_mission.m_tasksStates[m_index * 2 + 1] == (int)UDActMission.TaskState.CanGet)
                {
                    m_act.m_mission.m_tasksStates[m_index * 2] = (int)UDActMission.TaskState.Got;
                    m_act.m_mission.m_tasksStates[m_index * 2 + 1] = (int)UDActMission.TaskState.Got;

                    for (int i = 0; i < m_awards.Count; i++)
                    {
                        // Grants every entry of the list cached by the last Refresh.
                        AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i], 11);
                    }

                    // When the rewards include weapons, the weapon tip replaces the generic reward
                    // popup 439.
                    int[] weaponIndex = BuyManager.GetInstance().GoodIsHaveWeapon(m_awards);
                    if (weaponIndex.Length > 0)
                    {
                        PushManager.PushWeaponTip(weaponIndex, EN_WEAPONTIPTYPE.e_GetSuccess);
                    }
                    else
                    {
                        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, ChooseTextHandle.getFontContent(439), false);
                    }
                    // Report key joins the activity name and both task descriptions with
                    // underscores, then appends text 440.
                    DataReportManager.instance.RecordFightButton(m_act.m_name + "_" + m_act.m_mission.m_tasks[m_index * 2].m_Desciption + "_" + m_act.m_mission.m_tasks[m_index * 2 + 1].m_Desciption + ChooseTextHandle.getFontContent(440));
                }

                // The redraw and the manager's task-state refresh run after any in-window
                // response, whether or not the claim conditions held.
                Refresh(m_act, m_index);

                UDActMgr.Instance.RefreshTaskState();
            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(441), false);
            }
            // The player-data change event is sent for both in-window and out-of-window responses,
            // but not when the time request failed.
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        }
    }

	/// <summary>
	/// Same claim flow as OnRquestTime, shaped as a BestHTTP request callback and reading the
	/// server time from the response body text; a null response only re-enables the button, with no
	/// message.
	/// </summary>
	void CanGetAward(HTTPRequest originalRequest, HTTPResponse response)
	{
		if (response != null) 
		{
			m_getButton.interactable = true;
			DateTime dt = HttpUtility.StrToDateTime (response.DataAsText);
			DateTime current = Convert.ToDateTime (m_act.m_beginTime);
			DateTime current1 = Convert.ToDateTime (m_act.m_endTime);
			if (DateTime.Compare (dt, current) >= 0 && DateTime.Compare (dt, current1) <= 0) 
			{
				if ((int)m_act.m_mission.m_tasksStates [m_index * 2] == (int)UDActMission.TaskState.CanGet &&
					(int)m_act.m_mission.m_tasksStates [m_index * 2 + 1] == (int)UDActMission.TaskState.CanGet)
				{
					m_act.m_mission.m_tasksStates [m_index * 2] = (int)UDActMission.TaskState.Got;
					m_act.m_mission.m_tasksStates [m_index * 2 + 1] = (int)UDActMission.TaskState.Got;

					for (int i = 0; i < m_awards.Count; i++) 
					{
                        AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i], 11);
					}

					int[] weaponIndex = BuyManager.GetInstance().GoodIsHaveWeapon(m_awards);
					if(weaponIndex.Length > 0)
					{
						PushManager.PushWeaponTip(weaponIndex,EN_WEAPONTIPTYPE.e_GetSuccess);
					}
					else
					{
						PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, ChooseTextHandle.getFontContent(439), false);
					}
                    DataReportManager.instance.RecordFightButton(m_act.m_name + "_" + m_act.m_mission.m_tasks[m_index * 2].m_Desciption + "_" + m_act.m_mission.m_tasks[m_index * 2 + 1].m_Desciption + ChooseTextHandle.getFontContent(440));
				}

				Refresh (m_act,m_index);

				UDActMgr.Instance.RefreshTaskState ();
			}
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(441), false);
			}
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
		}
		else
		{
			m_getButton.interactable = true;
		}
	}
}
