/*
 * Awake clones a hidden template row for each active mission, and each row's button closure
 * captures its table index so GetAward and RefreshRow reread that row from the table. Progress
 * comes from SaveManager's daily counters and the claimed flag from PlayerPrefs, so both are read
 * fresh whenever a row is drawn or clicked.
 */
using UnityEngine;
using UnityEngine.UI;

// The daily quest board (mainUI/QuestBoard): one row per active mission of the mission table with
// its name, description and progress (the day's counter named by mission_complete_type); a
// finished mission's rewards are claimed once, marked under "MissionGot" and the mission id.
public class QuestBoard : MonoBehaviour
{
    void Awake()
    {
        Transform template = transform.Find("Grid/QuestItem");
        // The template stays hidden and is only copied, so it never shows as a row itself.
        template.gameObject.SetActive(false);
        CSVReader csv = mission.Instance();
        for (int i = 0; i < csv.num(); i++)
        {
            if (csv.getInt(i, "active") != 1)
            {
                continue;
            }
            Transform row = Instantiate(template.gameObject).transform;
            row.SetParent(template.parent, false);
            row.gameObject.SetActive(true);
            row.Find("NameText").GetComponent<Text>().text = csv.get(i, "mission_name");
            row.Find("DesText").GetComponent<Text>().text = csv.get(i, "mission_describe");
            // A copy of i, since a for loop's variable is shared by every closure and would leave
            // each button with the loop's final count.
            int index = i;
            row.Find("GetButton").GetComponent<Button>().onClick.AddListener(() => GetAward(row, index));
            RefreshRow(row, index);
        }
        transform.Find("CloseButton").GetComponent<Button>().onClick.AddListener(() => PopUiManager.GetInstance().RemovePopUI(gameObject));
    }

    private static int Progress(CSVReader csv, int i)
    {
        return SaveManager.Instance.loadDailyDataByType((GameDefine.DailyDataType)csv.getInt(i, "mission_complete_type"));
    }

    private static bool IsGot(CSVReader csv, int i)
    {
        return PlayerPrefs.GetInt("MissionGot" + csv.get(i, "mission_ID"), 0) != 0;
    }

    private void RefreshRow(Transform row, int i)
    {
        CSVReader csv = mission.Instance();
        int need = csv.getInt(i, "mission_complete_number");
        // Example: progress 7 against a need of 5 shows 5/5; the button shows only while progress
        // has reached the need and the reward is unclaimed.
        row.Find("NumText").GetComponent<Text>().text = Mathf.Min(Progress(csv, i), need) + "/" + need;
        row.Find("GetButton").gameObject.SetActive(Progress(csv, i) >= need && !IsGot(csv, i));
        row.Find("GotImage").gameObject.SetActive(IsGot(csv, i));
    }

    private void GetAward(Transform row, int i)
    {
        CSVReader csv = mission.Instance();
        // Checked again on click, so a second press before the refresh claims nothing.
        if (IsGot(csv, i) || Progress(csv, i) < csv.getInt(i, "mission_complete_number"))
        {
            return;
        }
        PlayerPrefs.SetInt("MissionGot" + csv.get(i, "mission_ID"), 1);
        PlayerPrefs.Save();
        for (int n = 1; n <= 3; n++)
        {
            GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
            info.objectType = (GameDefine.EN_ObjectType)csv.getInt(i, "mission_reward_type" + n);
            info.objectId = csv.getInt(i, "mission_reward_ID" + n);
            info.objectNum = csv.getInt(i, "mission_reward_number" + n);
            // Up to three rewards; a slot whose type is 0 or less is skipped.
            if (info.objectType > 0)
            {
                AddObjectManager.Instance.AddObjectByObjectInfo(info, 11);
            }
        }
        AudioMusicManager.PlayEffectByID("UI_button");
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        RefreshRow(row, i);
    }
}
