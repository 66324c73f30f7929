/*
 * Shows the golden-mode result board: a fixed luck value, the gold taken from the drop manager,
 * diamonds worth one hundredth of that gold, and an ad callback that grants four times both. Start
 * looks up the labels, closes the countdowns through CountDownCtrl and fills in the rewards. It
 * then runs the golden level end at once, with no timers, before saving player data, switching to
 * the success sound and reporting the level. LevelEnd also lowers the saved golden play count and
 * sends a push point for the three golden modes.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SucessBoardManager3 : MonoBehaviour
{
    private Text m_coinValue;
    private Text m_diamondValue;
    private Text m_luckValue;
    private Button m_returnChoose;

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
        // This is integer division: 250 gold shows 2 diamonds, and anything under 100 shows 0.
        ObscuredInt diamondInt = goldInt / 100;
        m_coinValue.text = goldInt.ToString();
        m_diamondValue.text = diamondInt.ToString();
        Debug.Log("+++ SucessBoardManager.showMoney : " + m_coinValue.text + " | " + m_diamondValue.text);

        AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.quintuple);
        // As on the endless board, the callback parses the label text back to numbers, so both
        // labels must stay plain integers. With 250 gold and 2 diamonds it adds 1000 gold and 8
        // diamonds.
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
        // LevelEnd applies -1 to the current golden mode's saved count each time it runs, and it
        // runs once, from Start.
        SaveManager.Instance.SaveGoldenTimes(GlobalLevelData.Instance.CurModeType, -1);
        // Each golden mode sends its own push key, and all of them carry the unlock level of
        // ModeGroup[1]; any other mode sends nothing.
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
}
