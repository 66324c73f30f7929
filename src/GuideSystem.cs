using UnityEngine;
using UnityEngine.UI;

// The new-player guide. Each guide_manager row is one prompt: it is shown when the guide event
// named in LogicType (with EventIDArg1, -1 for any) arrives, and closed by a click on BtnName (-1:
// by NowGuideFinish); GoID names the next row. Closing a row with saveState 1 saves the next row's
// StepID through GuideSaveManager, and init starts from the saved step.
public class GuideSystem
{
    // The step of a finished guide; no row has it.
    public const int END_STEP = 3100;

    public static bool m_level1BossIsShow = true;

    private static GuideSystem m_instance;
    private static bool m_isShield;

    private int m_step = -1;
    private string m_curID = "-1";
    private bool m_isGuiding;
    private bool m_isPause;
    private bool m_inFight;
    private GameObject m_dialog;
    private Text m_text;

    public static GuideSystem Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GuideSystem();
        }
        return m_instance;
    }

    public int Step
    {
        get { return m_step; }
    }

    // The step of a guide_manager row, or -1.
    public static int getStepByID(int id)
    {
        return guide_manager.Instance().getIntById(id.ToString(), "StepID");
    }

    // Touches are shielded while a screen animates; the prompt is hidden meanwhile.
    public static void ShieldTouch()
    {
        m_isShield = true;
        Instance().Show();
    }

    public static void NoShieldTouch()
    {
        m_isShield = false;
        Instance().Show();
    }

    public void init()
    {
        vp_GlobalEvent<string, string>.Unregister("GuideSystemEventName", OnGuideEvent);
        if (!FunctionSwitch.m_isGuide || guide_manager.Instance().num() == 0)
        {
            return;
        }
        int step = GuideSaveManager.Instance().loadStep();
        setStep(step == -1 ? guide_manager.Instance().getInt(0, "StepID") : step);
        vp_GlobalEvent<string, string>.Register("GuideSystemEventName", OnGuideEvent);
    }

    public void setStep(int step)
    {
        Close();
        m_step = step;
        m_curID = "-1";
        CSVReader csv = guide_manager.Instance();
        for (int i = 0; i < csv.num(); i++)
        {
            if (csv.getInt(i, "StepID") == step)
            {
                m_curID = csv.get(i, "ID");
                break;
            }
        }
    }

    public bool isGuideIng()
    {
        return m_isGuiding;
    }

    public int getSpecialType()
    {
        return m_curID == "-1" ? 0 : GetInt("specialType");
    }

    public bool isFightScene()
    {
        return m_inFight && m_curID != "-1";
    }

    // A level starting again drops the prompt it showed, so the row can start anew.
    public void ClearLevelData()
    {
        m_level1BossIsShow = true;
        Close();
    }

    private void OnGuideEvent(string type, string arg)
    {
        if (type == "EnterLevel")
        {
            m_inFight = true;
        }
        else if (type == "EnterUI")
        {
            m_inFight = false;
        }
        if (m_curID == "-1")
        {
            return;
        }
        if (!m_isGuiding)
        {
            TryStart(type, arg);
            return;
        }
        string button = Get("BtnName");
        if ((type == "ClickButton" && arg == button) || (type == "NowGuideFinish" && button == "-1"))
        {
            Next();
        }
    }

    private void TryStart(string type, string arg)
    {
        if (m_curID == "-1" || m_isGuiding || Get("LogicType") != type)
        {
            return;
        }
        string want = Get("EventIDArg1");
        if ((want != "-1" && want != arg) || !GuideStateManager.Instance().IsState(GetInt("StateID")))
        {
            return;
        }
        m_isGuiding = true;
        if (GetInt("IsPause") == 1)
        {
            PauseGameManager.Instance().PauseGame();
            m_isPause = true;
        }
        Show();
    }

    private void Next()
    {
        string next = Get("GoID");
        bool save = GetInt("saveState") == 1;
        Close();
        m_curID = guide_manager.Instance().getById(next, "ID");
        if (save)
        {
            m_step = m_curID == "-1" ? END_STEP : GetInt("StepID");
            GuideSaveManager.Instance().saveStep();
        }
        // A row with LogicType -1 follows at once.
        TryStart("-1", "-1");
    }

    private void Close()
    {
        if (m_isPause)
        {
            PauseGameManager.Instance().ResumeGame();
            m_isPause = false;
        }
        m_isGuiding = false;
        Show();
    }

    private void Show()
    {
        if (m_dialog == null)
        {
            if (!m_isGuiding)
            {
                return;
            }
            m_dialog = new GameObject("GuideCanvas");
            Object.DontDestroyOnLoad(m_dialog);
            GameObject dialog = new GameObject("Dialog");
            dialog.transform.SetParent(m_dialog.transform);
            m_text = dialog.AddComponent<Text>();
        }
        m_dialog.SetActive(m_isGuiding && !m_isShield);
        if (m_isGuiding)
        {
            m_text.text = ChooseTextHandle.getFontContent(GetInt("guide_word"));
        }
    }

    private string Get(string column)
    {
        return guide_manager.Instance().getById(m_curID, column);
    }

    private int GetInt(string column)
    {
        return guide_manager.Instance().getIntById(m_curID, column);
    }
}
