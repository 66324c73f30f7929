/*
 * Runs a revive prompt with a countdown from 15 seconds, a button that spends diamonds to revive,
 * and a button that ends the battle. Update ticks once per real-time second while no purchase is
 * pending, and reaching zero ends the battle the same way Close does. m_isBuyIng pauses the
 * countdown while the diamond offer is open, and the BUYSTATE and NOT_BUY events clear it so
 * counting resumes. The static m_IsReBornUI tells whether the prompt is enabled.
 */
using static GameDefine;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 续命管理
/// </summary>
public class ReBornManager : MonoBehaviour
{

    #region [自有属性]
    private Text m_rebornTime = null; // 倒计时
    /// <summary>
    /// Seconds left; Update decrements it and writes it to the clock text.
    /// </summary>
    private int m_duringTime = 15; //倒计时秒数
    /// <summary>
    /// Real time of the last tick, taken from realtimeSinceStartup so the countdown keeps running
    /// while Time.timeScale is 0.
    /// </summary>
    private float m_exeTime = 0;	//计时
    private Button m_button;
    private Button m_closeButton;
    private Text m_desText;
    /// <summary>
    /// True while the diamond offer is open; Update doesn't count down during that time.
    /// </summary>
    public bool m_isBuyIng = false; // 是否正在购买
    public static bool m_IsReBornUI = false;
    #endregion

    #region [Unity声明周期]


    private void Awake()
    {
        m_rebornTime = transform.Find("PanelBg/ImageBg/rebornClock/clockTime").GetComponent<Text>();
        m_button = transform.Find("PanelBg/ImageBg/ButtonReborn").GetComponent<Button>();
        m_closeButton = transform.Find("PanelBg/ImageBg/ButtonEnd").GetComponent<Button>();
        m_desText = transform.Find("PanelBg/ImageBg/curebag/TextIntro").GetComponent<Text>();
        vp_GlobalEvent.Register(EventName.BUYSTATE, SetBuyState);
        vp_GlobalEvent.Register(EventName.NOT_BUY, SetNotBuy);
    }
    /// <summary>
    /// Listeners are added here and removed in OnDisable, so re-enabling the prompt doesn't stack
    /// duplicate handlers.
    /// </summary>
    void OnEnable()
    {
        m_IsReBornUI = true;
        m_desText.text = ChooseTextHandle.getFontContent(666);
        m_button.onClick.AddListener(Buy);
        m_closeButton.onClick.AddListener(Close);
    }
    void OnDisable()
    {
        m_button.onClick.RemoveAllListeners();
        m_closeButton.onClick.RemoveAllListeners();
        m_IsReBornUI = false;
    }
    private void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.BUYSTATE, SetBuyState);
        vp_GlobalEvent.Unregister(EventName.NOT_BUY, SetNotBuy);
    }

    private void Start()
    {
        m_rebornTime.text = "0 0 : 0 " + m_duringTime.ToString() + ChooseTextHandle.getFontContent(667);
        // Starting from the time in Start puts the first decrement one second after the prompt
        // appears.
        this.m_exeTime = Time.realtimeSinceStartup;
        
        BattleUIManager.Instance.HideEventMask(false,BattleUIManager.HideMaskType.E_commom);
    }
    private void Update()
    {
        float curTime = Time.realtimeSinceStartup;
        // Ticks when at least one second has passed since the last tick. m_exeTime is set to the
        // current time, not advanced by one, so a long frame drops the extra fraction. Example:
        // last tick at 10.0 and a frame at 11.3 tick, and the next tick waits until 12.3.
        if (curTime - 1 >= this.m_exeTime && m_duringTime > 0 && !m_isBuyIng)
        {
            this.m_exeTime = curTime;
            m_duringTime--;
            m_rebornTime.text = "0 0 : 0 " + m_duringTime.ToString() + ChooseTextHandle.getFontContent(667);
            if (m_duringTime <= 0)
            {
                // Timing out ends the battle as declining does.
                PlayerDataManager.GetInstance().BattleOver();
                RemoveSelf();
                AfterReborn();
                PlayerDataManager.GetInstance().m_IsGameOver = true;
            }
        }
    }

    // 进入死亡界面
    public void AfterReborn()
    {
        //进入死亡界面 统计奖励信息
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
        {
            // Only adventure mode counts the failure and pushes the failed-level point before its
            // fail board. The other modes only send their own board event, and a mode that matches
            // none sends nothing.
            GlobalData.m_totalBattleFaile++;
            //失败推用动态关卡值
            PushManager.Instance.PushPoint("failPush",
                GlobalLevelData.Instance.levelNum.ToString(), true);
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


    #endregion

    #region[类方法]

    /// <summary>
    /// 移除自身
    /// </summary>
    public void RemoveSelf()
    {
        // Removes the parent object, so this component must sit on a child of the popup root that
        // PopUiManager holds.
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
    }
    #endregion
    /// <summary>
    /// 购买成功
    /// </summary>
    public void SetBuyState()
    {
        // Runs both from the BUYSTATE event and directly from Buy, and each run adds one revive to
        // the count.
        m_isBuyIng = false;
        GameStatistics.PlayerRebornCount++;
    }

    public void SetNotBuy()
    {
        m_isBuyIng = false;
    }

    /// <summary>
    /// 消耗钻石进入复活
    /// </summary>
    void Buy()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        /*根据规划版本规范流程直接判断钻石是否足够*/
        if (DroneLevelManager.Instance.IsDiamondEnough(200))
        {
            // After the check for 200 diamonds, SetBuyState counts the revive, RESURGENCE is sent,
            // two of item 403 are granted, and the prompt closes.
            SetBuyState();
            vp_GlobalEvent.Send(EventName.RESURGENCE); // 事件
            // 奖励道具
            GameDefine.ObjectInfo goodItem;
            goodItem = default(GameDefine.ObjectInfo);
            goodItem.objectType = GameDefine.EN_ObjectType.ObjectItem; // 物品
            goodItem.objectNum = 2; // 数量
            goodItem.objectId = 403; // 物品ID
            AddObjectManager.Instance.AddObjectByObjectInfo(goodItem, AddObjectManager.JunXianAddType.ADD_HONOR_RESURGENC); // 添加奖励

            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
            RemoveSelf();
        }
        else
        {
            // Not enough diamonds: the countdown pauses and the diamond gift offer opens; BUYSTATE
            // or NOT_BUY resumes the countdown.
            m_isBuyIng = true;
            PopUiManager.GetInstance().ShowDiamondGift(0);
        }

    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    void Close()
    {
        // Declining reports the close with 16, ends the battle, removes the prompt and shows the
        // mode's result board; m_IsGameOver is set last, as on timeout.
        DataReportManager.instance.DataEyeForClose(BuyManager.EN_KindType.e_ReBornPre, 16);
        PlayerDataManager.GetInstance().BattleOver();
        RemoveSelf();
        AfterReborn();
        PlayerDataManager.GetInstance().m_IsGameOver = true;
    }
}
