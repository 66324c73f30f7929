/*
 * Shows a golden-mode result board: a luck value, the gold and one hundredth as many diamonds, an
 * ad callback for four times both, and an immediate golden level end with a push point. SetCatDog,
 * a public method that Start does not call, also reveals a score panel and an upload button. The
 * panel compares the current cat-and-dog score with the saved best. Uploading needs a saved phone
 * number: without one the phone board opens. With one, a request carrying the UID, the phone
 * number and the score is posted, and its reply decides between a confirmation dialog and a
 * network error.
 */
using UnityEngine;
using UnityEngine.UI;
using pvp;
using CodeStage.AntiCheat.ObscuredTypes;

public class SucessBoardManager4 : MonoBehaviour
{
    private Text m_coinValue;
    private Text m_diamondValue;
    private Text m_luckValue;
    private Button m_returnChoose;

    //cat&&dog
    private GameObject m_scorePanel;
    private Text m_curScore;
    private Text m_highestScore;
    private Button m_uploadScoreButton;

    void Start()
    {
        SdkManager.GetInstance().SettleAdCount();

        m_coinValue = this.transform.Find("GoldenSuccessImage/GoldGroup/GoldText").GetComponent<Text>();
        m_diamondValue = this.transform.Find("GoldenSuccessImage/DiamondGroup/DiamondText").GetComponent<Text>();
        m_luckValue = this.transform.Find("GoldenSuccessImage/LuckyGroup/LuckyText").GetComponent<Text>();
        m_returnChoose = this.transform.Find("GoldenSuccessImage/exit").GetComponent<Button>();

        CountDownCtrl.Instance.CloseAll();

        showMoney();
        showSucessBoard();

        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);

        vp_GlobalEvent<bool>.Send(EventName.MUSICSTOP, true);
        AudioMusicManager.PlayEffectByID("BG_sucess", this.audio, 0, false, false);

        DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 5);
    }

    //显示金币奖励
    void showMoney()
    {
        int luck = 1;
        m_luckValue.text = luck + "";

        // 显示金币奖励
        ObscuredInt goldInt = DropItemDataManger.Instance.GetDropRealItemNumByType(99999);
        // This is integer division, so 99 gold gives 0 diamonds and 250 gold gives 2.
        ObscuredInt diamondInt = goldInt / 100;
        m_coinValue.text = goldInt.ToString();
        m_diamondValue.text = diamondInt.ToString();
        Debug.Log("+++ SucessBoardManager.showMoney : " + m_coinValue.text + " | " + m_diamondValue.text);

        AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.quintuple);
        // The callback parses the labels back to numbers, so they must stay plain integers. With
        // 250 and 2 it adds 1000 gold and 8 diamonds.
        AdVedioCallBack.Instance.SetCallback(delegate()
        {
            GameDefine.ObjectInfo objectInfo = new GameDefine.ObjectInfo();
            objectInfo.objectType = GameDefine.EN_ObjectType.ObjectGold;
            objectInfo.objectNum = int.Parse(m_coinValue.text)*4;
            AddObjectManager.Instance.AddObjectByObjectInfo(objectInfo, 9);

            objectInfo = new GameDefine.ObjectInfo();
            objectInfo.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
            objectInfo.objectNum = int.Parse(m_diamondValue.text) * 4;
            AddObjectManager.Instance.AddObjectByObjectInfo(objectInfo, 9);
            string tipsInfo = "Get quintple reward!";
            Adunion4Unity.Instance.Toast(tipsInfo);
            Adunion4Unity.Instance.HiddenVideoIcon();
        });
    }

    void showSucessBoard()
    {
        LevelEnd();
    }

    void LevelEnd()
    {
        GlobalLevelData.Instance.GoldenLevelEnd();
        // LevelEnd applies -1 to the current golden mode's saved count each time it runs, and here
        // it runs once, from Start.
        SaveManager.Instance.SaveGoldenTimes(GlobalLevelData.Instance.CurModeType, -1);
        if(GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1)
        {
            PushManager.Instance.PushPoint("bounty1Push", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden2)
        {
            PushManager.Instance.PushPoint("bounty2Push", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
        else if(GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden3)
        {
            PushManager.Instance.PushPoint("bounty3Push", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
    }

    void showTitleEffect()
    {
    }

    void EnableButton()
    {
        m_returnChoose.interactable = true;
    }

    public void ExitButton()
    {
        vp_GlobalEvent.Send(EventName.END_PVP_BOARD);
    }
    // Another play goes through the golden entry, so the daily plays stay counted.
    public void repeatButton()
    {
        GoldenStatic.EnterGoledn(GlobalLevelData.Instance.CurModeType);
    }

    public void SetCatDog()
    {
        // Looks up every widget itself, including the exit button, so it works whether or not
        // Start has already run.
        m_scorePanel = transform.Find("GoldenSuccessImage/ScorePanel").gameObject;
        m_curScore = transform.Find("GoldenSuccessImage/ScorePanel/CurrentScore").GetComponent<Text>();
        m_highestScore = transform.Find("GoldenSuccessImage/ScorePanel/HighestScore").GetComponent<Text>();
        m_uploadScoreButton = transform.Find("GoldenSuccessImage/UploadScoreButton").GetComponent<Button>();
        m_returnChoose = transform.Find("GoldenSuccessImage/exit").GetComponent<Button>();
        m_uploadScoreButton.onClick.AddListener(UploadScore);

        m_scorePanel.SetActive(true);
        m_curScore.text = ChooseTextHandle.getFontContent(8) + GameStatistics.GetCatDogScore().ToString();
        // Shows the larger of the saved best and this play's score: a saved 80 with 120 now shows
        // 120, and a tie shows the saved value.
        if (SaveManager.Instance.GetCatDogScore() >= GameStatistics.GetCatDogScore())
            m_highestScore.text = ChooseTextHandle.getFontContent(720) + SaveManager.Instance.GetCatDogScore().ToString();
        else
            m_highestScore.text = ChooseTextHandle.getFontContent(720) + GameStatistics.GetCatDogScore().ToString();
        m_uploadScoreButton.gameObject.SetActive(true);
        m_returnChoose.transform.localPosition = new Vector3(-123, -155, 0);
    }

    private void UploadScore()
    {
        // A missing or empty saved phone number opens the phone board and sends the value 3 with
        // the upload event; otherwise the score goes straight to the server.
        if (string.IsNullOrEmpty(SaveManager.Instance.GetCatDogPhone()))
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_PhoneBoard);
            vp_GlobalEvent<int>.Send(EventName.PHONE_UPLOAD_CATDOG, 3);
        }
        else
        {
            CommitPhoneByCatDog();
        }
    }

    private void CommitPhoneByCatDog()
    {
        uint cmd = 100074u;

        // The request carries type 1, the UID, the saved phone number and the current cat-and-dog
        // score, and the reply arrives in OnCommitPhoneByCatDog.
        CSUploadPointsReq req = new CSUploadPointsReq();
        req.machine_code = FunctionSwitch.UID;
        req.type = 1;
        req.phone_num = SaveManager.Instance.GetCatDogPhone();
        req.Points = GameStatistics.GetCatDogScore();

        HttpUtility.Instance.HttpRequest(2, false, true, cmd, req, OnCommitPhoneByCatDog);
    }

    private void OnCommitPhoneByCatDog(uint cmd, byte[] content)
    {
        // The reply is read as a CSQueryPointsRes. A null result shows network error -2, status 0
        // brings up the confirmation dialog with text 419, and any other status is passed to the
        // error popup unchanged.
        CSQueryPointsRes res = Network.PackCodec.Deserialize<CSQueryPointsRes>(content);
        if (null == res)
        {
            PopUiManager.GetInstance().ShowNetError(-2);
            return;
        }

        if (res.status == 0)
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog,
                ChooseTextHandle.getFontContent(419), false);
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(res.status);
        }
    }

    private void OnDestory()
    {
        m_uploadScoreButton.onClick.RemoveAllListeners();
    }
}
