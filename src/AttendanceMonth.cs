/*
 * Drives a monthly sign-in panel. TryShow asks HttpUtility for the network time, and OnRquestTime
 * stores the year, month and day. It then clears the saved count when the month differs from the
 * saved one, shows the count, and disables the buttons if today is already signed. It also builds
 * one reward item per day from the table "sign_in_<days in month>". Pressing either button reaches
 * AttHand, which grants the next day's reward, raises the count, saves today's date and refreshes
 * the cumulative-award board. A sign-in press is ignored until a time has been stored.
 */
using System;
using Http = BestHTTP;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 月份表
/// </summary>
public class AttendanceMonth : MonoBehaviour
{
    //签到元素预置体
    public GameObject m_itemPrefab;

    //当月天数
    private Text m_monthDays;

    //当月
    private Text m_monthNum;

    //签到领取脚本
    private AttendanceAdd m_attAddScript;

    //签到
    private Button m_attButton;

    //签到2
    private Button m_attButtonText;

    //签到文字
    private Transform m_checkText;

    //时间
    private int m_year;
    /// <summary>
    /// These stay zero until a network time is stored. AttHand treats a zero year as not loaded,
    /// and GetMonthDays falls back to 1 while the month is zero.
    /// </summary>
    private int m_month;
    private int m_day;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// This is the container the day items are parented to. It is cached on the first build, so the
    /// grid is sized only once.
    /// </summary>
    private Transform m_scroll;

    void Awake()
    {
        // This is found three levels up, under the same object CloseAttendance hides. It may be
        // null, which ShowMonthAttendanceEffect checks before animating.
        m_checkText = transform.parent.parent.parent.Find("checkText");

        m_monthDays = transform.parent.Find("monthTitle/monthText").GetComponent<Text>();
        m_monthNum = transform.parent.Find("monthTitle/monnthNumText").GetComponent<Text>();

        m_attAddScript = transform.parent.parent.Find("rightBoard/scollAdd/allAddAward").GetComponent<AttendanceAdd>();

        m_attButton = transform.parent.Find("monthBtm/Button").GetComponent<Button>();
        m_attButton.onClick.AddListener(AttHand);

        // The button's Text child also routes to AttHand, so a tap on either one signs in.
        m_attButtonText = transform.parent.Find("monthBtm/Button/Text").GetComponent<Button>();
        m_attButtonText.onClick.AddListener(AttHand);
    }

    void OnDestroy()
    {
        // These remove the listeners added in Awake.
        m_attButton.onClick.RemoveAllListeners();
        m_attButtonText.onClick.RemoveAllListeners();
    }

    void Start()
    {
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void TryShow()
    {
         // OnRquestTime receives the result, and a null result means the time request failed.
         HttpUtility.Instance.HttpRequestTime(3, false, true, OnRquestTime);
    }

    private void OnRquestTime(System.Object obj)
    {
        if (obj != null)
        {
            DateTime netTime = HttpUtility.StrToDateTime((string)obj);
            m_year = netTime.Year;
            m_month = netTime.Month;
            m_day = netTime.Day;
            m_monthNum.text = m_month.ToString();
            // This must run after the date fields are set, because the month reset and the day
            // comparison read them. ShowMonthAttendanceItem then uses the same month for its day
            // count and table name.
            RefreshMonthStatus();
            ShowMonthAttendanceItem();

        }
        else
        {
            // Without a time the panel cannot decide anything, so the error popup's callback
            // closes it.
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => { CloseAttendance(); });
        }

    }

    private BestHTTP.HTTPRequest request = null;
    private void GetNetTime(Http.HTTPRequest originalRequest, Http.HTTPResponse response)
    {
        if (response != null)
        {
            DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
            m_year = netTime.Year;
            m_month = netTime.Month;
            m_day = netTime.Day;
            m_monthNum.text = m_month.ToString();
            RefreshMonthStatus();
            ShowMonthAttendanceItem();
        }
        else
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => { CloseAttendance(); });
        }

    }

    /// <summary>
    /// 签到
    /// </summary>
    private void AttHand()
    {
        // A zero year means OnRquestTime has not stored a time yet, so the press is ignored.
        if (m_year == 0)
        {
            return;
        }
        ShowMonthAttendanceEffect();
    }

    /// <summary>
    /// 获取网络时间
    /// </summary>
    private void GetNetTime(bool isSucess)
    {
        if (isSucess)
        {
            m_year = NetTimeManager.Instance.m_netTime.Year;
            m_month = NetTimeManager.Instance.m_netTime.Month;
            m_day = NetTimeManager.Instance.m_netTime.Day;
            m_monthNum.text = m_month.ToString();
            RefreshMonthStatus();
            ShowMonthAttendanceItem();
        }
        else
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, true);
        }
    }

    /// <summary>
    /// 刷新状态
    /// </summary>
    private void RefreshMonthStatus()
    {
        //如果月份变更，则重置次数
        if (m_month != SaveManager.Instance.GetLastMonth())
        {
            SaveManager.Instance.AttendanceMonthDayClear();
        }
        //刷新月份天数
        RefreshMonthDays();

        //刷新当天签到状态
        RefreshAttButton();
    }

    /// <summary>
    /// 刷新按钮
    /// </summary>
    private void RefreshAttButton()
    {
        // This only disables the buttons. After a successful sign-in the saved date matches today,
        // so this call turns them off.
        if (!GetIsDifferentDay())
        {
            m_attButton.interactable = false;
            m_attButtonText.interactable = false;
        }
    }
    /// <summary>
    /// 刷新月份天数
    /// </summary>
    private void RefreshMonthDays()
    {
        m_monthDays.text = SaveManager.Instance.GetAttendanceMonthDay().ToString();
    }

    /// <summary>
    /// 生成签到条目
    /// </summary>
    private void ShowMonthAttendanceItem()
    {
        // This is the number of items per grid row.
        float widtNum = 5;

        if (m_scroll == null)
        {
            m_scroll = transform.GetChild(0);

            var rectTranSize = (RectTransform)m_scroll;
            // The height is one extra row plus one row per five days. For 31 days, 31/5 = 6.2
            // rounds up to 7, giving 105 + 735 = 840. widtNum is a float, so the fraction survives
            // until CeilToInt.
            rectTranSize.sizeDelta = new Vector3(0, 105f + 105f * Mathf.CeilToInt(GetMonthDays() / widtNum), 0);
        }

        // The table name follows the day count, for example sign_in_30 for a 30-day month. Each
        // row id is the day number.
        CSVReader csv = ConfigManager.GetCsvData("sign_in_" + GetMonthDays().ToString());

        // Building is skipped when items already exist, so repeated TryShow calls reuse the first
        // grid.
        if (m_scroll.childCount <= 0)
        {

            // The loop runs up to 32 but returns at the first index past the month's length, so
            // one item is made per day, named attItem_<day>.
            for (int i = 0; i < 32; ++i)
            {
                int index = i + 1;

                if (index <= GetMonthDays())
                {
                    GameObject _tempItem = Instantiate(m_itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    _tempItem.transform.SetParent(m_scroll, false);
                    _tempItem.name = "attItem_" + index;
                    AttendanceItem _section = _tempItem.GetComponent<AttendanceItem>();
                    _section.CreateItemStatus(csv.getIntById(index.ToString(), "items_ID"), csv.getIntById(index.ToString(), "items_type"), csv.getIntById(index.ToString(), "items_nub"), csv.getIntById(index.ToString(), "VIP_level"));
                }
                else
                    return;
            }
        }
    }

    /// <summary>
    /// 得到是不是新的一天
    /// </summary>
    /// <returns></returns>
    private bool GetIsDifferentDay()
    {
        // Any difference in year, month or day from the saved sign-in date counts as a new day.
        // For example, saved day 14 and today 15 gives true, while a match in all three gives
        // false.
        if (m_year != SaveManager.Instance.GetLastYear())
        {
            return true;
        }
        else
        {
            if (m_month != SaveManager.Instance.GetLastMonth())
            {
                return true;
            }
            else
            {
                if (m_day != SaveManager.Instance.GetLastDays())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 显示当月领取动效
    /// </summary>
    private void ShowMonthAttendanceEffect()
    {
        // Repeated presses on the same day do nothing, because the saved date is updated below.
        if (GetIsDifferentDay())
        {
            SaveManager.Instance.SaveAttMonthDay();
            //签到动效
            if (m_checkText != null)
            {
                m_checkText.gameObject.SetActive(true);
                m_checkText.DOLocalMoveY(m_checkText.localPosition.y + 120, 1.5f).OnComplete(HideCheckText);
            }
            //奖励领取图标
            Transform _tempTranss = transform.Find("scroll/attItem_" + (SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString());
            // Today's item is the count before this sign-in plus one. With 3 days signed,
            // attItem_4 and table row "4" are used. A missing item is simply skipped.
            if (_tempTranss != null)
            {
                AttendanceItem _tempScrip = _tempTranss.GetComponent<AttendanceItem>();
                if (_tempScrip != null)
                {
                    _tempScrip.finishStatus();
                }
            }

            CSVReader csv = ConfigManager.GetCsvData("sign_in_" + GetMonthDays().ToString());
            //物品奖励
            GameDefine.ObjectInfo _tempinfo;
            _tempinfo.objectId = csv.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(), "items_ID");
            _tempinfo.objectType = (GameDefine.EN_ObjectType)csv.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(), "items_type");

            // VIP owners get double items_nub only on rows whose VIP_level is 1. For example,
            // items_nub 50 becomes 100.
            if (VipManage.GetInstance().GetIsBuyVip())
            {
                if (csv.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(), "VIP_level") == 1)
                {
                    _tempinfo.objectNum = csv.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(), "items_nub") * 2;
                }
                else
                {
                    _tempinfo.objectNum = csv.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(), "items_nub");
                }
            }
            else
            {
                _tempinfo.objectNum = csv.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(), "items_nub");
            }


            AddObjectManager.Instance.AddObjectByObjectInfo(_tempinfo, GameDefine.EN_ReportSignType.e_monthActValue);
            DataReportManager.instance.RecordFightButton(ChooseTextHandle.getFontContent(319) + (SaveManager.Instance.GetAttendanceMonthDay() + 1));
            //刷新天数+
            SetAttendanceMonthDay();
            //记录时间
            SaveManager.Instance.SetLastDays(m_day);
            SaveManager.Instance.SetLastMonth(m_month);
            SaveManager.Instance.SetLastYear(m_year);

            // This is read after SetAttendanceMonthDay, so it reports the new count.
            DataReportManager.instance.MissionComplete(MissionDataManager.EN_MissionType.e_attMonthDay, "Day"+ SaveManager.Instance.GetAttendanceMonthDay());

            //累计奖励状态刷新
            if (m_attAddScript != null)
            {
                m_attAddScript.refreshAllAwardStatus();
            }
            // The saved date now matches today, so this disables both buttons.
            RefreshAttButton();
        }
    }

    /// <summary>
    /// 获取月份天数
    /// </summary>
    /// <returns>The month days.</returns>
    private int GetMonthDays()
    {
        int _tempnum = 1;

        try
        {
            // DaysInMonth throws for month 0 before a time is stored, and the empty catch leaves
            // the fallback of 1.
            _tempnum = System.DateTime.DaysInMonth(m_year, m_month);
        }
        catch
        {

        }

        return _tempnum;
    }

    /// <summary>
    /// 每月天数增加，背景设置
    /// </summary>
    private void SetAttendanceMonthDay()
    {
        int _tempNum = SaveManager.Instance.GetAttendanceMonthDay() + 1;
        // The raised count is written under the PlayerPrefs key attendanceMonthDays. The shown
        // count and the cumulative board are then refreshed.
        PlayerPrefs.SetInt("attendanceMonthDays", _tempNum);
        RefreshMonthDays();
        m_attAddScript.SetAttendanceAddDay();
    }

    /// <summary>
    /// 隐藏签到
    /// </summary>
    private void HideCheckText()
    {
        m_checkText.gameObject.SetActive(false);
        // This undoes the 120-unit upward move from the tween, so the next sign-in animation
        // starts from the same place.
        m_checkText.localPosition = new Vector3(m_checkText.localPosition.x, m_checkText.localPosition.y - 120, m_checkText.localPosition.z);
    }    

    public void CloseAttendance()
    {
        if(request!=null)
        {
            request.Callback = null;
            request = null;
        }

        // This hides the whole attendance window, the same ancestor m_checkText is found under.
        transform.parent.parent.parent.gameObject.SetActive(false);
    }
}
