/*
 * Builds the PvP victory result board. Awake looks up the UI texts, fills head count, max combo,
 * coins and elapsed time, saves game data, swaps the music for the victory effect and schedules
 * the level end and the exit button. UpdatePvpResult fills in honor, score, experience, the rating
 * image and the deduction notice later. While the board exists it also listens for SDK payment
 * results. A matching successful purchase is first saved as a local pending order and then
 * reported to the server; the item is granted and the order removed only when the server answers
 * with status 0.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using pvp;
using Network;

public class SucessBoardPvpManager : MonoBehaviour {
    private Text m_coinValue;
    private Text m_honorValue;
    private Text m_headCountT;
    private Text m_comboMaxT;
    private Text m_IntegralNum;
    private Text m_UseTimeNum;
    private Text m_ExpNum;
    private Button m_returnChoose;
    private AudioSource m_audio;
    private Text m_dedutedText;

    private void Awake(){
        SdkManager.GetInstance().SettleAdCount();
        initEvent();
        m_headCountT = transform.Find("endCounts/headCount").GetComponent<Text>();
        m_comboMaxT = transform.Find("endCounts/comboMax").GetComponent<Text>();
        m_coinValue = transform.Find("endCounts/goldImg/coin_value").GetComponent<Text>();
        m_honorValue = transform.Find("endCounts/honorImg/honor_value").GetComponent<Text>();
        m_IntegralNum = transform.Find("endCounts/Integral/IntegralNum").GetComponent<Text>();
        m_UseTimeNum = transform.Find("endCounts/time/UseTimeNum").GetComponent<Text>();
        m_ExpNum = transform.FindChild("endCounts/exp/ExpNum").GetComponent<Text>();
        m_dedutedText = transform.Find("endCounts/DeductedNotice").GetComponent<Text>();
        m_returnChoose = transform.Find("exit").GetComponent<Button>();
        // Locked until EnableButton runs at 1.6 seconds, just after LevelEnd at 1.5 seconds, so
        // the board cannot be left before the PvP end call is made.
        m_returnChoose.interactable = false;
        m_audio = transform.GetComponent<AudioSource>();
        showMoney();
        showSucessBoard();

        showRatings();
        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        vp_GlobalEvent<bool>.Send(EventName.MUSICSTOP, true);
        AudioMusicManager.PlayEffectByID("BG_sucess", audio);

        SaveManager.Instance.SavePlayCounts("maxPvp1");        
    }

    private void initEvent()
    {
        // Registered in Awake and unregistered in OnDestroy, so the handler lives exactly as long
        // as this board.
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }

    private void OnSdkCallBack(BuyManager.EN_KindType arg1, EN_PAYSTATE arg2)
    {
        // Only goods the server confirms are granted here; BuyManager granted the others.
        if (arg2 == EN_PAYSTATE.e_Sucess && arg1 == PushManager.Instance.curPayInfo.kindId && BuyManager.GetInstance().IsNetGoods(arg1))
        {
            SMSPaySuccess();
        }
    }

    void SMSPaySuccess()
    {
        uint cmdId = 100012;
        RMBPaySuccessReq payReq = new RMBPaySuccessReq();
        payReq.packge_info = new PackgeInfo();
        payReq.packge_info.packge_ID = (uint)PushManager.Instance.curPayInfo.kindId;
        payReq.packge_info.packge_num = 1;
        payReq.packge_info.cur_buy_num = PushManager.Instance.CurInfoBuyNum;
        payReq.packge_info.money_type = (uint)PushManager.Instance.curPayInfo.goodUnit;
        payReq.statistics_info = new RMBStatisticsInfo();
        payReq.statistics_info.etatistics_uid = FunctionSwitch.UID;
        payReq.statistics_info.pay_platform_type = GlobalData.PayPlatform;
        payReq.statistics_info.total_money = (uint)SaveManager.Instance.LoadCostMoney();
        payReq.statistics_info.cur_money = (uint)SaveManager.Instance.LoadHonorCostMoney();

        // The order is stored before the request goes out, so it stays on record if the reply
        // never arrives; only a status 0 reply deletes it.
        SaveManager.Instance.SaveUnUploadOrder(payReq.packge_info.packge_ID, payReq.packge_info.cur_buy_num);
        HttpUtility.Instance.HttpRequest(3, false, true, cmdId, payReq, OnSMSPaySuccess);
    }


    private void OnSMSPaySuccess(uint cmd, byte[] content)
    {
        RMBPaySuccessRes response = PackCodec.Deserialize<RMBPaySuccessRes>(content);

        // A reply that cannot be decoded shows dialog text 564. Neither this path nor a nonzero
        // status grants the item or clears the saved order.
        if (response == null)
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog,
                ChooseTextHandle.getFontContent(564), false);
        }
        else
        {
            if (response.status == 0)
            {
                // The server's purchase count replaces the local one before the item is granted.
                PushManager.Instance.CurInfoBuyNum = response.packge_info.cur_buy_num;
                BuyManager.GetInstance().AddObject(PushManager.Instance.curPayInfo.kindId,
                    DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);

                SaveManager.Instance.DeleteLocalOrder();
            }
        }
    }
    public void OnDestroy()
    {
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }

    internal void UpdatePvpResult(PvpBoardData data, int _deduct)
    {
        m_honorValue.text = data.Honor.ToString();
        m_IntegralNum.text = data.Score.ToString();
        m_ExpNum.text = data.Exp.ToString();
        // RefreshRating turns the rating into a letter, so rating 2 activates the child
        // "Ratings/RatingsImageA".
        GameObject R_Image = transform.FindChild("Ratings/RatingsImage" + RefreshRating(data.Rating)).gameObject;
        R_Image.gameObject.SetActive(true);
        // A value of 15 shows text 721 followed by " -15)".
        if (_deduct == -1 || _deduct == 0) //无数据或未扣除
        {
            m_dedutedText.gameObject.SetActive(false);
        }
        else
        {
            m_dedutedText.text = string.Format(ChooseTextHandle.getFontContent(721) + " -{0})", _deduct);
            m_dedutedText.gameObject.SetActive(true);
        }
    }

    private void showRatings()
    {
        int usetime = GameStatistics.GetCostTime();
        // Splits seconds into minutes and seconds, so 125 seconds shows as "02:05".
        int min = usetime / 60;
        int sec = usetime - (min * 60);
        m_UseTimeNum.text = string.Format("{0:00}:{1:00}", min, sec);

        bool isFind = true;
        CSVReader rating = ConfigManager.GetCsvData("PVP_clearing");
        PlayerData pd = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        // Multiplying by 100 before the integer division keeps the fraction, so 30 HP out of 120
        // gives 3000 / 120 = 25.
        int HpPrecent = 100 * (int)pd.Hero_CurHP / pd.HeroData1.GetHeroMaxHP();
        // Scans the rows in order and stops testing after the first one whose time limit and
        // minimum life are both met; isFind guards the later rows.
        for (int i = 0; i < rating.num(); i++)
        {
            int atk_time = rating.getInt(i, "atk_time");
            int life = rating.getInt(i, "life");
            if (isFind)
            {
                if (usetime <= atk_time && HpPrecent >= life) //剩余血量转当前血量百分比
                {
                    isFind = false;
                }
            }
        }

        AudioMusicManager.PlayEffectByID("UI_score");
    }

    private void showMoney()
    {
        m_headCountT.text = string.Format(ChooseTextHandle.getFontContent(717) + "{0}", EndlessCalculation.Instance.HeadCount);

        m_comboMaxT.text = string.Format(ChooseTextHandle.getFontContent(718) + "{0}", EndlessCalculation.Instance.ComboMax);

        // Takes the amount the drop manager recorded for this item type and shows it as the coin
        // total.
        ObscuredInt coin = DropItemDataManger.Instance.GetDropRealItemNumByType(99999);
        m_coinValue.text = coin.ToString();
        Debug.Log("+++ SucessBoardManager.showMoney : " + m_coinValue.text);

    }

    private void showSucessBoard()
    {
        // The two timers run in order: first the PvP end call, then the exit button is unlocked.
        TimerUtil.In(1.5f, LevelEnd);
        TimerUtil.In(1.6f, EnableButton);
    }

    private void LevelEnd()
    {
        GlobalLevelData.Instance.PvpAsynEnd();
    }

    private void EnableButton()
    {
        m_returnChoose.interactable = true;
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void ExitButton()
    {
        vp_GlobalEvent.Send(EventName.END_PVP_BOARD);
    }

    /// <summary>
    /// 再来一局
    /// </summary>
    public void repeatButton()
    {
        GameModeManager.Instance.RepeatBattle();
    }

    private string RefreshRating(int _rating)
    {
        // Ratings 1 to 5 map to S through D; any other value returns this empty string.
        string Rating_Text = string.Empty;
        switch (_rating)
        {
            case 1:
                Rating_Text = "S";
                break;
            case 2:
                Rating_Text = "A";
                break;
            case 3:
                Rating_Text = "B";
                break;
            case 4:
                Rating_Text = "C";
                break;
            case 5:
                Rating_Text = "D";
                break;
            default:
                break;
        }

        return Rating_Text;
    }
}
