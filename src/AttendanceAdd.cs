/*
 * Builds one row per sign_in_total entry by cloning a hidden template, shows the month's signed
 * days from SaveManager, and turns each row's claim button on when its day total is reached and
 * not yet claimed this month. A claim is recorded in PlayerPrefs against a year-and-month stamp
 * before the row's items are granted, and then the rows are refreshed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The cumulative sign-in awards (sign_in_total): the days signed this month, and one row per
// total of days whose awards can be claimed once that total is reached, once a month.
public class AttendanceAdd : MonoBehaviour
{
    private Text m_dayText;
    private List<Transform> m_rows = new List<Transform>();

    void Awake()
    {
        m_dayText = transform.Find("DayText").GetComponent<Text>();
        Transform template = transform.Find("Grid/AddItem");
        // The template stays hidden and is only copied; its clones are activated one by one.
        template.gameObject.SetActive(false);
        CSVReader csv = sign_in_total.Instance();
        for (int i = 0; i < csv.num(); i++)
        {
            Transform row = Instantiate(template.gameObject).transform;
            row.SetParent(template.parent, false);
            row.gameObject.SetActive(true);
            // The id is copied into a local for each row so every button's listener claims its own
            // row.
            string id = csv.get(i, "ID");
            row.Find("DayText").GetComponent<Text>().text = csv.get(i, "day");
            row.Find("GetButton").GetComponent<Button>().onClick.AddListener(() => GetAward(id));
            m_rows.Add(row);
        }
        SetAttendanceAddDay();
    }

    public void SetAttendanceAddDay()
    {
        m_dayText.text = SaveManager.Instance.GetAttendanceMonthDay().ToString();
        refreshAllAwardStatus();
    }

    public void refreshAllAwardStatus()
    {
        CSVReader csv = sign_in_total.Instance();
        // Row i is taken to be table row i, which holds because Awake created the rows in table
        // order.
        for (int i = 0; i < m_rows.Count; i++)
        {
            string id = csv.get(i, "ID");
            bool reached = SaveManager.Instance.GetAttendanceMonthDay() >= csv.getIntById(id, "day");
            m_rows[i].Find("GetButton").gameObject.SetActive(reached && !IsGot(id));
            m_rows[i].Find("GotImage").gameObject.SetActive(IsGot(id));
        }
    }

    // A claim is kept with the month of the last sign-in, so a new month opens the rows again.
    private int MonthStamp()
    {
        // Year times 100 plus month: month 12 of one year and month 1 of the next give different
        // stamps, so an older claim no longer counts.
        return SaveManager.Instance.GetLastYear() * 100 + SaveManager.Instance.GetLastMonth();
    }

    private bool IsGot(string id)
    {
        return PlayerPrefs.GetInt("attendanceAddGot" + id, 0) == MonthStamp();
    }

    private void GetAward(string id)
    {
        CSVReader csv = sign_in_total.Instance();
        // Checked again here, so a repeated click or a row not yet reached grants nothing.
        if (IsGot(id) || SaveManager.Instance.GetAttendanceMonthDay() < csv.getIntById(id, "day"))
        {
            return;
        }
        PlayerPrefs.SetInt("attendanceAddGot" + id, MonthStamp());
        PlayerPrefs.Save();
        // items_nub holds the count of items, and item i is read from items_typei, items_IDi and
        // items_nubi, so a count of 2 grants items 1 and 2.
        for (int i = 1; i <= csv.getIntById(id, "items_nub"); i++)
        {
            GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
            info.objectType = (GameDefine.EN_ObjectType)csv.getIntById(id, "items_type" + i);
            info.objectId = csv.getIntById(id, "items_ID" + i);
            info.objectNum = csv.getIntById(id, "items_nub" + i);
            AddObjectManager.Instance.AddObjectByObjectInfo(info, GameDefine.EN_ReportSignType.e_monthActValue);
        }
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, ChooseTextHandle.getFontContent(439));
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        refreshAllAwardStatus();
    }
}
