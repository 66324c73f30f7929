using UnityEngine;
using UnityEngine.UI;

// The adventure map of the level menu. Three MapPanelData panels under allMap show the page before,
// the current page and the page after (a page is a chapter of five levels); paging moves them one
// width and refills them. A level node opens the battle panel for its level, unless it is locked.
public class LevelManager : MonoBehaviour
{
    private MapPanelData[] m_panels = new MapPanelData[3];
    private LevelPointManager m_points;
    private GameObject m_battlePanel;
    private int m_page;
    private bool m_isMoving;

    public int CurPage
    {
        get { return m_page; }
    }

    void Awake()
    {
        Transform allMap = transform.Find("allMap");
        for (int i = 0; i < m_panels.Length; i++)
        {
            m_panels[i] = allMap.Find("map_" + (i + 1)).GetComponent<MapPanelData>();
            m_panels[i].InitiateMap();
            m_panels[i].m_pos = i - 1;
            m_panels[i].transform.localPosition = new Vector3(875f * (i - 1), 0, 0);
        }
        m_points = transform.Find("pointGroup").GetComponent<LevelPointManager>();
        m_battlePanel = transform.Find("BattlePanel").gameObject;
        vp_GlobalEvent.Register(EventName.REFRESH_LEVELUI, OnPanelMoved);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.REFRESH_LEVELUI, OnPanelMoved);
    }

    // The menu's own listeners (the chapter box) wake after this root on the first open: once all
    // are up they get the page again.
    void Start()
    {
        Refresh();
    }

    void OnEnable()
    {
        m_battlePanel.SetActive(false);
        // The page of the level just played, else of the newest open level.
        int level = GlobalData.m_isExitFormBattle ? GlobalLevelData.Instance.levelNum : UnlockLevel();
        ShowPage((level - 1) / ModeData.CHAPTER_LEVELS);
    }

    public void gotoLevel(int _level)
    {
        ShowPage((_level - 1) / ModeData.CHAPTER_LEVELS);
        SelectLevel(_level);
    }

    // _dir 1 pages forward, -1 back; false when there is no such page or a move is running.
    public bool PageMove(int _dir)
    {
        int page = m_page + _dir;
        if (m_isMoving || page < 0 || page >= MapDataManager.Instance.pageNum)
        {
            return false;
        }
        m_isMoving = true;
        m_page = page;
        for (int i = 0; i < m_panels.Length; i++)
        {
            if (_dir > 0)
            {
                m_panels[i].MoveRight();
            }
            else
            {
                m_panels[i].MoveLeft();
            }
        }
        return true;
    }

    public void SelectLevel(int _level)
    {
        if (!SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].GetlevelIsUnlock(_level))
        {
            return;
        }
        AudioMusicManager.PlayEffectByID("UI_button");
        GlobalLevelData.Instance.levelNum = _level;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        m_battlePanel.SetActive(false);
        m_battlePanel.SetActive(true);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "level_" + _level);
    }

    private void OnPanelMoved()
    {
        m_isMoving = false;
        Refresh();
    }

    private void ShowPage(int _page)
    {
        m_page = Mathf.Clamp(_page, 0, MapDataManager.Instance.pageNum - 1);
        Refresh();
    }

    private int UnlockLevel()
    {
        return SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].GetUnlockLevel();
    }

    private void Refresh()
    {
        ModeData mode = SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure];
        for (int i = 0; i < m_panels.Length; i++)
        {
            MapPanelData panel = m_panels[i];
            int page = m_page + panel.m_pos;
            panel.RefreshMapData(page);
            if (page < 0 || page >= MapDataManager.Instance.pageNum)
            {
                continue;
            }
            panel.m_lockImage.SetActive(!mode.GetlevelIsUnlock(page * ModeData.CHAPTER_LEVELS + 1));
            panel.m_ef.SetActive(false);
            for (int n = 0; n < panel.m_level.Length; n++)
            {
                int level = page * ModeData.CHAPTER_LEVELS + n + 1;
                Transform node = panel.m_level[n];
                bool open = mode.GetlevelIsUnlock(level);
                node.Find("lock").gameObject.SetActive(!open);
                node.Find("levelText").GetComponent<Text>().text = level.ToString();
                node.Find("starText").GetComponent<Text>().text = open ? mode.m_stars[level - 1] + "/3" : string.Empty;
                Button button = node.GetComponent<Button>();
                button.interactable = open;
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => SelectLevel(level));
                if (level == UnlockLevel())
                {
                    // The newest open level is marked.
                    panel.m_ef.SetActive(true);
                    panel.m_ef.transform.localPosition = node.localPosition;
                }
            }
        }
        m_points.PointChange(m_page);
        vp_GlobalEvent<int>.Send(EventName.CURCHAPTER, m_page + 1);
    }
}
