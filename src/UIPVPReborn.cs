/*
 * Revive offer shown at the end of a battle. A countdown from 9 drops by one each real second, and
 * at zero or on close the battle ends, the popup is removed and AfterReborn raises the board for
 * the current mode. Buying with enough diamonds sends RESURGENCE instead. Without enough diamonds,
 * m_isBuyIng freezes the countdown while the diamond gift popup is open, and the BUYSTATE or
 * NOT_BUY global events release it.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoBuf;

public class UIPVPReborn : MonoBehaviour
{
    private Text m_rebornTime;
    /// <summary>
    /// Seconds left, shown after a fixed "0 0 : 0 " prefix, so the display reads as a clock for the
    /// single digits 9 down to 0.
    /// </summary>
    private int m_duringTime = 9;
    private float m_exeTime;

    private Button m_buyButton;
    private Button m_closeButton;

    public bool m_isBuyIng = false;

    void Awake()
    {
        vp_GlobalEvent.Register(EventName.BUYSTATE, new vp_GlobalCallback(SetBuyState));
        vp_GlobalEvent.Register(EventName.NOT_BUY, new vp_GlobalCallback(SetNotBuy));
        m_rebornTime = transform.Find("PanelBg/ImageBg/rebornClock/clockTime").GetComponent<Text>();
        m_buyButton = transform.Find("PanelBg/ImageBg/ButtonReborn").GetComponent<Button>();
        m_closeButton = transform.Find("PanelBg/ImageBg/ButtonEnd").GetComponent<Button>();
        m_buyButton.onClick.AddListener(Buy);
        m_closeButton.onClick.AddListener(CloseWindow);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.BUYSTATE, new vp_GlobalCallback(SetBuyState));
        vp_GlobalEvent.Unregister(EventName.NOT_BUY, new vp_GlobalCallback(SetNotBuy));
    }

    void Start()
    {
        m_rebornTime.text = "0 0 : 0 " + m_duringTime.ToString() + ChooseTextHandle.getFontContent(667);
        m_exeTime = Time.realtimeSinceStartup;
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
    }

    void Update()
    {
        float curTime = Time.realtimeSinceStartup;
        // Uses realtimeSinceStartup, so the countdown keeps running even when Time.timeScale is 0.
        // A tick needs a full second since the last one; for example, at 9 the text becomes 8
        // after one second, and the tick that reaches 0 ends the battle.
        if (curTime - 1f >= m_exeTime && m_duringTime > 0 && !m_isBuyIng)
        {
            m_exeTime = curTime;
            m_duringTime--;
            m_rebornTime.text = "0 0 : 0 " + m_duringTime.ToString() + ChooseTextHandle.getFontContent(667);
            if (m_duringTime <= 0)
            {
                PlayerDataManager.GetInstance().BattleOver();
                RemoveSelf();
                AfterReborn();
                PlayerDataManager.GetInstance().m_IsGameOver = true;
            }
        }
    }

    /// <summary>
    /// Picks the result board by mode, checking in this order. Adventure also counts a failed
    /// battle and pushes the level number. A mode that matches none of the branches sends no board.
    /// </summary>
    public void AfterReborn()
    {
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
        {
            GlobalData.m_totalBattleFaile++;

            PushManager.Instance.PushPoint("failPush", GlobalLevelData.Instance.levelNum.ToString(), true);
            vp_GlobalEvent.Send(EventName.POPFAILBOARD);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite)
        {
            vp_GlobalEvent.Send(EventName.ENDLESS_BOARD);
        }
        else if (GlobalLevelData.Instance.IsGolden())
        {
            vp_GlobalEvent.Send(EventName.GOLDEN_BOARD);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
        {
            vp_GlobalEvent.Send(EventName.POPFAILBOARD);
        }
    }

    private void CloseWindow()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        DataReportManager.instance.DataEyeForClose(BuyManager.EN_KindType.e_PVPReborn, 56);
        PlayerDataManager.GetInstance().BattleOver();
        RemoveSelf();
        AfterReborn();
        PlayerDataManager.GetInstance().m_IsGameOver = true;
    }

    private void Buy()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Reviving straight away needs at least 200 diamonds.
        if (DroneLevelManager.Instance.IsDiamondEnough(200))
        {
            SetBuyState();
            vp_GlobalEvent.Send(EventName.RESURGENCE);
            RemoveSelf();
        }
        else
        {
            // Holds the countdown until the gift popup reports back through BUYSTATE or NOT_BUY.
            m_isBuyIng = true;
            PopUiManager.GetInstance().ShowDiamondGift(0);
        }
    }

    /// <summary>
    /// 移除做自己
    /// </summary>
    public void RemoveSelf()
    {
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
    }

    /// <summary>
    /// Releases the purchase hold and counts one more revive in GameStatistics.
    /// </summary>
    public void SetBuyState()
    {
        m_isBuyIng = false;
        GameStatistics.PlayerRebornCount++;
    }

    public void SetNotBuy()
    {
        m_isBuyIng = false;
    }
}
