/*
 * Runs the page where a chapter's star diamonds are claimed. Setting CurChapter loads the diamond
 * amount and saved flag, shows the matching title and button, and hides TopCanvas. GetDiamond
 * grants the diamonds only at flag 1, saves flag 2 and calls back into its opener. ClosePage hides
 * the page, restores TopCanvas and calls the close callback. Both callbacks must be assigned
 * before those methods run.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class StarAwardPg : MonoBehaviour {

    public delegate void OnGetDiamond();//  领取钻石

    public delegate void OnClose();//  关闭家信息

    public OnGetDiamond OnGetDiamondCall;

    public OnClose OnCloseCall;

    private Transform[] m_starBtns = new Transform[3];

    private Text m_title;

    public int CurStarCount { get; set; }//  星级

    public int CurChapter
    {
        get
        {
            return m_curChapter;
        }
        set
        {
            m_curChapter = value;
            // Every assignment, even of the same chapter, reloads the diamond count and button
            // state.
            ShowDiamondCount();
        }
    }

    private int m_curChapter;

    /// <summary>
    /// The amount is held as an ObscuredInt from the anti-cheat library and converted implicitly
    /// when stored in objInfo.objectNum.
    /// </summary>
    public ObscuredInt CurDiamand { get; set; }//  获取钻石

    private Text m_diamand;

    private int m_flag;

    private Transform m_topCanvas;

    private void Awake()
    {
        m_title = transform.Find("titleinfor").GetComponent<Text>();
        m_starBtns[0] = transform.Find("BtnStatus/NotAchieveBtn");//  0未达到条件
        m_starBtns[1] = transform.Find("BtnStatus/BeReceive");//  2已领取
        m_diamand = transform.Find("Diamond/count").GetComponent<Text>();

        m_topCanvas = GameObject.Find("TopCanvas").transform;
    }

    private void HideTopCanvas()
    {
        if (m_topCanvas.gameObject.activeSelf)
        {
            m_topCanvas.gameObject.SetActive(false);
        }
    }

    private void ShowTopCanvas()
    {
        if (!m_topCanvas.gameObject.activeSelf)
        {
            m_topCanvas.gameObject.SetActive(true);
        }
    }

    private void ShowDiamondCount()
    {
        CurDiamand = level_title.Instance().getIntById(CurChapter.ToString(), "reward_number1");
        // An amount of 50 shows as X50.
        m_diamand.text = string.Format("{0}{1}", "X", CurDiamand);
        m_flag = SaveManager.Instance.GetChapterDimandFlag(CurChapter);
        ShowBtns(m_flag);
        HideTopCanvas();
    }

    private void ShowBtns(int flag)
    {
        // For flag 0 the title ends in the star progress, such as 12/15, using CurStarCount set by
        // the opener. Any flag other than 0, 1 or 2 leaves the title and buttons unchanged.
        if (flag == 0)
        {
            m_title.text = string.Format(ChooseTextHandle.getFontContent(616) + "  {0}/{1}", CurStarCount, 15);
            m_starBtns[0].gameObject.SetActive(true);
            m_starBtns[1].gameObject.SetActive(false);
        }
        else if (flag == 1)
        {
            m_title.text = string.Format(ChooseTextHandle.getFontContent(81));
            m_starBtns[1].gameObject.SetActive(true);
            m_starBtns[0].gameObject.SetActive(false);
        }
        else if (flag == 2)
        {
            m_title.text = string.Format(ChooseTextHandle.getFontContent(617));
            m_starBtns[0].gameObject.SetActive(true);
            m_starBtns[1].gameObject.SetActive(false);
        }
    }

    public void GetDiamond()
    {
        m_flag = SaveManager.Instance.GetChapterDimandFlag(CurChapter);
        // Only flag 1 pays out, so repeated taps after the claim do nothing. The flag is saved as
        // 2 right after the diamonds are added.
        if (m_flag == 1)
        {
            GameDefine.ObjectInfo objInfo = new GameDefine.ObjectInfo();
            objInfo.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
            objInfo.objectId = CurChapter;
            objInfo.objectNum = CurDiamand;
            DataReportManager.instance.STARS_TEMP = CurChapter;
            AddObjectManager.Instance.AddObjectByObjectInfo(objInfo , (int)RewardType.STARS);
            SaveManager.Instance.SetChapterDimandFlag(CurChapter, m_flag + 1);
            // The purchase effect is placed at this page's origin and handed to TimerUtil.In with
            // a 1.0 delay, so DestroyEff removes it.
            Object obj = Resources.Load<GameObject>("effect/uief_goumaichenggong");
            GameObject newObj = Object.Instantiate(obj) as GameObject;
            newObj.name = "eff";
            newObj.transform.SetParent(this.transform);
            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localRotation = Quaternion.identity;
            newObj.transform.localScale = Vector3.one;
            ShowBtns(2);
            OnGetDiamondCall();
            TimerUtil.In(1.0f, DestroyEff, newObj);
        }
    }

    public void ClosePage()
    {
        // The parent is the outer object that StarAwardManager activates, so the whole page
        // closes.
        transform.parent.gameObject.SetActive(false);
        ShowTopCanvas();
        OnCloseCall();
    }

    private void DestroyEff(object obj)
    {
        Destroy(obj as GameObject);
    }
}
