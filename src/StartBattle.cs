/*
 * Starts an adventure-mode battle from the level panel and shows the chosen level's energy cost
 * whenever the panel is enabled. StartLoading and NextLevelBattle first pay that cost, then mark
 * whether the level was already finished and set the mode. They then record analytics and play the
 * level's story before the loading scene loads. Both return at once, with no state changed, when
 * the energy can't be paid.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartBattle : MonoBehaviour
{
    private GameObject m_energyGo;
    private GameObject m_needEnergyObject;
    private Text       m_needEnergyText;

    void Awake()
    {
        m_energyGo = transform.Find("Energy").gameObject;

        m_needEnergyObject = transform.Find("Energy/Text").gameObject;
        if (m_needEnergyObject)
            m_needEnergyText = m_needEnergyObject.GetComponent<Text>();
    }

    void OnEnable()
    {
        // Refreshing in OnEnable shows the current level's cost each time the panel reopens.
        ShowNeedEnergy();
    }

    private void ShowNeedEnergy()
    {
        int needEnergy = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum),"energy");
        // A cost of -1 hides the energy display, while a cost of 6 shows -6.
        if (needEnergy == -1)
        {
            //需要隐藏
            m_energyGo.SetActive(false);
            return;
        }
        else
        {
            m_energyGo.SetActive(true);
            if (m_needEnergyText)
                m_needEnergyText.text = string.Format("-{0}", needEnergy);
        }
    }

    public void StartLoading()
    {
        if (!PayEnergy((int)GlobalLevelData.Instance.levelNum))
        {
            return;
        }
        int[] statusArr = SaveManager.Instance.loadLevelStatus();
        // Levels are numbered from 1 while the saved status array starts at 0; a status of 2 marks
        // the level as already finished.
        if (statusArr[(int)GlobalLevelData.Instance.levelNum - 1] == 2)
        {
            GlobalLevelData.Instance.m_isfinishLevel = true;
        }
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);

        //冒险模式前五关事件跟踪
        if (GlobalLevelData.Instance.levelNum <= 5 && SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].GetUnlockLevel() <= 5)
        {//前五关事件跟踪
            // The key holds 0 until the level is first started. Worked case: the first start of
            // level 3 sets keys 1 and 2 to -1 and key 3 to 1, records the start time and logs the
            // begin event. Later starts of level 3 find 1 and log nothing.
            if (PlayerPrefs.GetInt("event_level_record" + GlobalLevelData.Instance.levelNum, 0) == 0)
            {
                for (int i = 1; i <= (int)GlobalLevelData.Instance.levelNum - 1; ++i)
                {
                    PlayerPrefs.SetInt("event_level_record" + i, -1);
                }
                PlayerPrefs.SetInt("event_level_record" + GlobalLevelData.Instance.levelNum, 1);
                DataReportManager.instance.GameBeginTime = Time.time;
                DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReport.Adventure_Begin);
            }
        }
        else
        {
            // Past the first five levels, or once more than five are unlocked, the begin event is
            // logged on every start.
            DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReport.Adventure_Begin);
        }

        // The scene load runs in the callback given to ShowStory. The guide events below are sent
        // straight after ShowStory is called, without waiting for that callback.
        StoryManager.Instance.ShowStory((int)GlobalLevelData.Instance.levelNum, () =>
        { Application.LoadLevel("loading"); });

        //步骤跳过逻辑
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 5);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "itemBattleButton");

        DataReportManager.instance.DotPointRecord((int)DataReport.ChooseHero_Battle);
    }

    // The level's energy (-1 none) is paid before the battle loads; without enough the player is
    // told so and stays.
    private bool PayEnergy(int _level)
    {
        int needEnergy = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(_level), "energy");
        // Only a positive cost reaches CostEnergy, so levels costing 0 or -1 always pass.
        if (needEnergy > 0 && !EnergyMgr.Instance.CostEnergy(needEnergy))
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(907), false);
            return false;
        }
        return true;
    }

    public void NextLevelBattle()
    {
        if (!PayEnergy((int)GlobalLevelData.Instance.nextLevelNum))
        {
            return;
        }
        DataReportManager.instance.DotPointRecord((int)DataReport.Result_NextLevel);
        int[] statusArr = SaveManager.Instance.loadLevelStatus();
        // The finish check reads the next level, which is about to replace levelNum.
        if (statusArr[(int)GlobalLevelData.Instance.nextLevelNum - 1] == 2)
        {
            GlobalLevelData.Instance.m_isfinishLevel = true;
        }
        // From here levelNum is the next level, so the tracking and story below use it.
        GlobalLevelData.Instance.levelNum = GlobalLevelData.Instance.nextLevelNum;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);

        DataReportManager.instance.LevelAction((int)GlobalLevelData.Instance.nextLevelNum, (int)DataReport.Adventure);

        // Same first-five tracking as StartLoading, but it logs Adventure_Next.
        if (GlobalLevelData.Instance.levelNum <= 5 && SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].GetUnlockLevel() <= 5)
        {//前五关事件跟踪
            if (PlayerPrefs.GetInt("event_level_record" + GlobalLevelData.Instance.levelNum, 0) == 0)
            {
                for (int i = 1; i <= (int)GlobalLevelData.Instance.levelNum - 1; ++i)
                {
                    PlayerPrefs.SetInt("event_level_record" + i, -1);
                }
                PlayerPrefs.SetInt("event_level_record" + GlobalLevelData.Instance.levelNum, 1);
                DataReportManager.instance.GameBeginTime = Time.time;
                DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReport.Adventure_Next);
            }
        }
        else
        {
            DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReport.Adventure_Next);
        }

        StoryManager.Instance.ShowStory((int)GlobalLevelData.Instance.levelNum, () =>
        { Application.LoadLevel("loading"); });

        //步骤跳过逻辑
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 5);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "itemBattleButton");
    }
}
