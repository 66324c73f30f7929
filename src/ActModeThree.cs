/*
 * Shows a single-reward activity card for mode 3 whose buttons depend on owning a particular gun
 * and on the first task's server state. Refresh stores the activity, fills the date range, tips,
 * description and picture, looks up the rewards and shows at most one button: goto while
 * IsNoHaveGunById(1205) is true, otherwise get or got by task state. Goto sends the player to the
 * shop and closes the activity menu; get asks for network time, and OnRquestTime grants the
 * rewards once that time lies inside the activity window. CanGetAward runs the same claim flow
 * from a raw HTTP response.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using static GameDefine;

public class ActModeThree : UIActMode
{
    UnityEngine.UI.Text m_timeText;
    UnityEngine.UI.Text m_describeText;
    UnityEngine.UI.Text m_tipText;
    Image m_picImage;
    UnityEngine.UI.Button m_gotoButton;
    UnityEngine.UI.Button m_getButton;
    UnityEngine.UI.Button m_gotButton;
    /// <summary>
    /// Activity from the last Refresh; both time callbacks read it and change its first task state.
    /// </summary>
    UDAct m_act;
    /// <summary>
    /// Rewards for m_act.m_rewardNum, or null when TryGetValue finds no such key.
    /// </summary>
    List<ObjectInfo> m_awards;
    public override void Awake()
    {
        base.Awake();
        m_modeID = 3;
        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_describeText = m_trans.Find("DescribeText").GetComponent<Text>();
        m_tipText = m_trans.Find("TipsText").GetComponent<Text>();
        m_picImage = m_trans.Find("PicImage").GetComponent<Image>();

        m_gotoButton = m_trans.Find("GotoButton").GetComponent<Button>();
        m_getButton = m_trans.Find("GetButton").GetComponent<Button>();
        m_gotButton = m_trans.Find("GotButton").GetComponent<Button>();

        m_gotoButton.onClick.AddListener(GotoShop);
        m_getButton.onClick.AddListener(GetAward);
    }

    public void Refresh(UDAct act)
    {
        this.m_act = act;
        m_timeText.text = string.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}", System.Convert.ToDateTime(act.m_beginTime), System.Convert.ToDateTime(act.m_endTime));
        m_tipText.text = act.m_tips;
        m_describeText.text = act.m_description;
        if(!string.IsNullOrEmpty(act.m_pic))
        {
            //加载图片
            m_picImage.sprite = IconManager.Instance.GetSpriteByImgName(act.m_pic);
        }
        // All three start hidden, so with the gun owned and a task state that is neither have-open
        // nor opened, no button shows.
        m_gotoButton.gameObject.SetActive(false);
        m_getButton.gameObject.SetActive(false);
        m_gotButton.gameObject.SetActive(false);
        m_act.m_rewards.TryGetValue(m_act.m_rewardNum, out m_awards);//获取任务奖励

        // The gun check wins over the task state: while it holds, only goto shows, even if the
        // reward is already claimable or claimed.
        if (WeaponDataManager.instance.IsNoHaveGunById(1205))
        {
            m_gotoButton.gameObject.SetActive(true);
        }
        else if (act.m_mission.m_tasksStates[0] == (int)UDActMgr.EN_SERVERSTATEINFO.EN_HAVEOPEN)
        {
            m_getButton.gameObject.SetActive(true);
        }
        else if (act.m_mission.m_tasksStates[0] == (int)UDActMgr.EN_SERVERSTATEINFO.EN_OPENED)
        {
            m_gotButton.gameObject.SetActive(true);
        }
        // Re-enables get, which GetAward disabled while its time request was pending.
        m_getButton.interactable = true;
    }

    public void GotoShop()
    {
        // Opens the shop on weapon goods of the e_SVD kind, then hides the activity menu.
        MainFunc.GotoShopGood(GameDefine.EN_GoodType.GoodWeapen, BuyManager.EN_KindType.e_SVD);
        //关闭
        MainFunc.m_activityMenu.gameObject.SetActive(false);
    }

    public void GetAward()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        HttpUtility.Instance.HttpRequestTime((int)HttpUtility.EN_HTTPTYPE.e_gettime, false, true, OnRquestTime);
        // Stays disabled until OnRquestTime runs, so a second click cannot send another claim;
        // both callback branches turn it back on.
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
            // Only an inclusive window check: unlike mode 10 there is no task-condition or
            // device-date gate, so any network time from begin to end passes.
            if (System.DateTime.Compare(quest, beginTime) >= 0 && System.DateTime.Compare(quest, endTime) <= 0)
            {
                // Claiming happens only in the have-open state; the state flips to opened before
                // rewards are added, and any other state just refreshes.
                if (m_act.m_mission.m_tasksStates[0] == (int)UDActMgr.EN_SERVERSTATEINFO.EN_HAVEOPEN)
                {
                    m_act.m_mission.m_tasksStates[0] = (int)UDActMgr.EN_SERVERSTATEINFO.EN_OPENED;//领取奖品
                    for (int i = 0; i < m_awards.Count; i++)
                    {
                        AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i], (int)DataReportManager.EN_ADDITEMROUTE.e_Event);
                    }

                    // When any reward is a weapon, the weapon tip replaces the generic get popup.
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
                // Redraws from the updated state, so after a claim get hides and got shows, unless
                // the gun check shows goto.
                Refresh(m_act);
                UDActMgr.Instance.RefreshTaskState();
            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(441), false, 0, null, null);
            }

            // Sent after the claim path and the out-of-window dialog alike, but not when the
            // request returned null.
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        }
        else
        {
            m_getButton.interactable = true;
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(438), false, 0, null, null);
        }
    }

    /// <summary>
    /// Same claim flow as OnRquestTime but fed by a BestHTTP request and response, taking the time
    /// from the response body text; a null response only re-enables the button, with no dialog.
    /// </summary>
    void CanGetAward(BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
    {
        if (response != null)
        {
            m_getButton.interactable = true;
            //判断当前活动是否在时间范围内
            System.DateTime quest = HttpUtility.StrToDateTime(response.DataAsText);
            System.DateTime beginTime = System.Convert.ToDateTime(m_act.m_beginTime);
            System.DateTime endTime = System.Convert.ToDateTime(m_act.m_endTime);
            if (System.DateTime.Compare(quest, beginTime) >= 0 && System.DateTime.Compare(quest, endTime) <= 0)
            {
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

            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        }
        else
        {
            m_getButton.interactable = true;
        }
    }
}
