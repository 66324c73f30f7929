/*
 * Shows one activity reward row. CreateAward clones a hidden AwardItem template into a horizontal
 * grid, once for each reward RankManager returns for an award id. UpdateUI chooses which of three
 * buttons and the time text are visible for the activity state, and UpdateTime rewrites the
 * countdown only while the state is Begin. Pressing the unget button runs GetAward, which grants
 * each reward, saves GetOver for m_id, refreshes the row from the saved state and then shows a
 * weapon tip or a present popup. UpdateUI must have set m_id and CreateAward must have filled
 * m_awards before that button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivityItem : MonoBehaviour
{
    private Transform m_trans;
    private HorizontalLayoutGroup m_grid;
    /// <summary>
    /// Template for reward cells; it stays inactive so only its clones show in the grid.
    /// </summary>
    private AwardItem m_item;
    private Text m_timeText;

    private Button m_ungetButton;
    private Button m_waitButton;
    private Button m_getButton;
    /// <summary>
    /// Last state applied by UpdateUI; a call with the same state changes nothing.
    /// </summary>
    private EN_ACTIVITYSTATE m_state;

    private int m_awardID;
    private int m_id;
    private GameDefine.ObjectInfo[] m_awards;
    /// <summary>
    /// Holds only the most recently created clone.
    /// </summary>
    private GameObject go;
    private void Awake()
    {
        m_trans = transform;
        m_item = m_trans.Find("awardItem").GetComponent<AwardItem>();
        m_item.gameObject.SetActive(false);

        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_grid = m_trans.Find("Grid").GetComponent<HorizontalLayoutGroup>();

        m_ungetButton = m_trans.Find("UnGetButton").GetComponent<Button>();
        m_waitButton = m_trans.Find("WaitButton").GetComponent<Button>();
        m_getButton = m_trans.Find("GetButton").GetComponent<Button>();

        m_ungetButton.gameObject.SetActive(false);
        m_getButton.gameObject.SetActive(false);
        m_waitButton.gameObject.SetActive(false);


        m_timeText.text = string.Format(ChooseTextHandle.getFontContent(547));
    }


    public void CreateAward(int award_id)
    {
        m_awardID = award_id;

        m_awards = RankManager.Instance.GetReward(m_awardID);
        for (int i = 0; i < m_awards.Length; i++)
        {
            // Deactivating the template before Instantiate makes the clone start inactive, so its
            // own setup runs when it is activated, before UpdateUI fills it.
            m_item.gameObject.SetActive(false);
            go = (GameObject)GameObject.Instantiate(m_item.gameObject);
            go.SetActive(true);

            // SetParent keeps the world position, so position, rotation and scale are reset to let
            // the layout group place the cell.
            go.transform.SetParent(m_grid.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            AwardItem item = go.GetComponent<AwardItem>();
            item.UpdateUI(m_awards[i]);
        }
    }

    public void UpdateUI(int state,int id)
    {

        // The id is stored only when the state changes, together with the new state.
        if (m_state!=(EN_ACTIVITYSTATE)state)
        {
            // Everything is hidden first, so each case only turns on what its state needs.
            m_waitButton.gameObject.SetActive(false);
            m_ungetButton.gameObject.SetActive(false);
            m_getButton.gameObject.SetActive(false);
            m_timeText.gameObject.SetActive(false);
            m_state = (EN_ACTIVITYSTATE)state;
            m_id = id;
            switch (m_state)
            {
                case EN_ACTIVITYSTATE.UnBegin:
                    m_waitButton.gameObject.SetActive(false);
                    m_timeText.gameObject.SetActive(true);
                    m_timeText.text = ChooseTextHandle.getFontContent(547);
                    break;
                case EN_ACTIVITYSTATE.Begin:
                    m_waitButton.gameObject.SetActive(true);
                    m_timeText.gameObject.SetActive(true);
                    break;
                case EN_ACTIVITYSTATE.CanGet:
                    m_ungetButton.gameObject.SetActive(true);
                    // Entering CanGet broadcasts PLAYERDATACHANGE so listeners can refresh.
                    vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                    m_timeText.gameObject.SetActive(false);
                    break;
                case EN_ACTIVITYSTATE.GetOver:
                    m_getButton.gameObject.SetActive(true);
                    m_timeText.gameObject.SetActive(false);
                    break;
            }
        }
    }

    public void UpdateTime(float time)
    {
        if (m_state == EN_ACTIVITYSTATE.Begin)
        {
            // Example: time 125.7 gives (int)(125.7/60)=2 and (int)(125.7%60)=5, shown in green as
            // 02:05 after text 548.
            m_timeText.text = ChooseTextHandle.getFontContent(548) + string.Format(" <color=#00FF00>{0}:{1}</color>", ((int)(time / 60)).ToString("00"), ((int)(time % 60)).ToString("00"));
        }

    }

    private void GetAward()
    {
       DataReportManager.instance.RecordFightButton(ChooseTextHandle.getFontContent(549) + m_id + ChooseTextHandle.getFontContent(440));
        for (int i = 0; i < m_awards.Length; i++)
        {
            AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i],11);
        }
        // The state is saved before it is read back, so UpdateUI gets GetOver, which differs from
        // CanGet and swaps the unget button for the get button.
        SaveManager.Instance.SetOnlineStates(m_id, (int)EN_ACTIVITYSTATE.GetOver);
        UpdateUI((int)SaveManager.Instance.OnlineStates[m_id],m_id);
        AudioMusicManager.PlayEffectByID("UI_button");
        // If any reward is a weapon, a weapon tip appears; otherwise a present popup with text 439
        // is shown.
        int[] weapons = BuyManager.GetInstance().GoodIsHaveWeapon(m_awards);
        if (weapons.Length > 0)
        {
            PushManager.PushWeaponTip(weapons, EN_WEAPONTIPTYPE.e_GetSuccess);

        }
        else
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, ChooseTextHandle.getFontContent(439));
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    void OnEnable()
    {
        // The listener is added on each enable and all are removed on disable, so the button never
        // holds duplicate GetAward handlers.
        m_ungetButton.onClick.AddListener(GetAward);
    }

    private void OnDisable()
    {
        m_ungetButton.onClick.RemoveAllListeners();
    }

}
