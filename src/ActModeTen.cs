/*
 * Shows a single-task activity card for mode 10 and lets the player claim its reward after an
 * online time check. Refresh stores the activity, fills the name, task name, description and
 * picture, shows at most one of the goto, get and got buttons from the first task's server state,
 * and looks up the reward list. The get button requests network time, and OnRquestTime checks that
 * time against the task's condition, the device date and the activity window before marking the
 * task claimed and granting the rewards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using static GameDefine;

public class ActModeTen : UIActMode
{
    private Text nameText;
    private Text taskNameText;
    private Image picImage;
    private Text tagText;
    private UnityEngine.UI.Button m_gotoButton;
    private UnityEngine.UI.Button m_getButton;
    private UnityEngine.UI.Button m_gotButton;
    /// <summary>
    /// Set by Refresh and read and changed by OnRquestTime, so Refresh must run before the get
    /// button is clicked.
    /// </summary>
    private UDAct m_act;
    /// <summary>
    /// Rewards for m_act.m_rewardNum; TryGetValue sets it to null when that key is missing.
    /// </summary>
    List<ObjectInfo> m_awards;
    public override void Awake()
    {
        base.Awake();
        m_modeID = 10;

        nameText = m_trans.Find("nameText").GetComponent<Text>();
        taskNameText = m_trans.Find("taskNameText").GetComponent<Text>();
        tagText = m_trans.Find("tagText").GetComponent<Text>();

        picImage = m_trans.Find("PicImage").GetComponent<Image>();

        m_gotoButton = m_trans.Find("GotoButton").GetComponent<Button>();
        m_getButton = m_trans.Find("GetButton").GetComponent<Button>();
        m_gotButton = m_trans.Find("GotButton").GetComponent<Button>();

        m_getButton.onClick.AddListener(GetAward);
    }

    public void Refresh(UDAct act)
    {
        this.m_act = act;
        nameText.text = act.m_name;//奖励名称
        taskNameText.text = act.m_mission.m_tasks[0].m_Name;//任务名称
        tagText.text = act.m_description;//任务描述
        if (!string.IsNullOrEmpty(act.m_pic))
        {
            //加载图片
            picImage.sprite = IconManager.Instance.GetSpriteByImgName(act.m_pic);
            // Resizes the image to the sprite's pixel size; with an empty m_pic the old sprite and
            // size stay.
            picImage.SetNativeSize();
        }
        m_gotoButton.gameObject.SetActive(act.m_mission.m_tasksStates[0] == (int)UDActMgr.EN_SERVERSTATEINFO.EN_UNOPEN);
        m_getButton.gameObject.SetActive(act.m_mission.m_tasksStates[0] == (int)UDActMgr.EN_SERVERSTATEINFO.EN_HAVEOPEN);
        m_gotButton.gameObject.SetActive(act.m_mission.m_tasksStates[0] == (int)UDActMgr.EN_SERVERSTATEINFO.EN_OPENED);

        m_act.m_rewards.TryGetValue(m_act.m_rewardNum, out m_awards);//获取任务奖励
        m_getButton.interactable = true;
    }

    public void GetAward()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        HttpUtility.Instance.HttpRequestTime((int)HttpUtility.EN_HTTPTYPE.e_gettime, false, true, OnRquestTime);
        // Disabled until OnRquestTime runs, so repeated clicks cannot start parallel claims; every
        // callback path turns it back on.
        m_getButton.interactable = false;
    }

    void OnRquestTime(object obj)
    {
        if (obj != null)
        {
            m_getButton.interactable = true;
            //判断当前活动是否在时间范围内
            System.DateTime quest = HttpUtility.StrToDateTime((string)(obj));
            System.DateTime beginTime = System.Convert.ToDateTime(m_act.m_beginTime);
            System.DateTime endTime = System.Convert.ToDateTime(m_act.m_endTime);
            // Gates in order: the task's condition type must accept the network time, the network
            // date must match the device's local date, and the time must lie inside the activity
            // window, both ends included. Failing either of the first two drops to the dialog
            // below these blocks; failing only the window shows its own dialog.
            if (UDActMgr.CheckNetTimeByTask(m_act.m_mission.m_tasks[0].m_cdtType, quest))
            {
                if (quest.Date == System.DateTime.Now.Date)//用户的时间要准
                {
                    if (System.DateTime.Compare(quest, beginTime) >= 0 && System.DateTime.Compare(quest, endTime) <= 0)
                    {
                        // Only a task in the have-open state is claimed; its state flips to opened
                        // before the rewards are added, and any other state just refreshes.
                        if (m_act.m_mission.m_tasksStates[0] == (int)UDActMgr.EN_SERVERSTATEINFO.EN_HAVEOPEN)
                        {
                            m_act.m_mission.m_tasksStates[0] = (int)UDActMgr.EN_SERVERSTATEINFO.EN_OPENED;//领取奖品
                            for (int i = 0; i < m_awards.Count; i++)
                            {
                                AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i], (int)DataReportManager.EN_ADDITEMROUTE.e_Event);
                            }

                            int[] weaponIds = BuyManager.GetInstance().GoodIsHaveWeapon(m_awards);
                            if (weaponIds.Length > 0)
                            {
                                PushManager.PushWeaponTip(weaponIds, EN_WEAPONTIPTYPE.e_GetSuccess);
                            }
                            else
                            {
                                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, ChooseTextHandle.getFontContent(439), false, 0, null, null);
                            }
                            DataReportManager.instance.RecordFightButton(m_act.m_name + "_" + m_act.m_description + ChooseTextHandle.getFontContent(440));
                        }
                        Refresh(m_act);
                        UDActMgr.Instance.RefreshTaskState();
                    }
                    else
                    {
                        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(441), false, 0, null, null);
                    }

                    // Runs for both the claim and the out-of-window outcome; the return skips the
                    // fallback dialog meant for the failed gates.
                    vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                    return;
                }
            }
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(442), false, 0, null, null);
        }
        else
        {
            m_getButton.interactable = true;
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(438), false, 0, null, null);
        }
    }
}
