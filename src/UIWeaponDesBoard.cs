/*
 * Weapon detail popup. Refresh builds rich text from the weapon's config row and, when the weapon
 * has a skill, from its skill row. RefreshDes shows any given text instead. The close button
 * destroys the popup's parent at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

/// <summary>
/// 武器详情面板
/// </summary>
public class UIWeaponDesBoard : MonoBehaviour
{
    private Button closeBtn;
    private Text desTxt;

    private StringBuilder builder;

    void Awake()
    {
        // One builder is reused by every Refresh and cleared by setting Length to 0.
        builder = new StringBuilder();
        closeBtn = transform.Find("PanelBg/shopSuccess/CloseButton").GetComponent<Button>();
        desTxt = transform.Find("PanelBg/shopSuccess/buySuccessText").GetComponent<Text>();

        closeBtn.onClick.AddListener(() =>
        {
            DestroyImmediate(transform.parent.gameObject);
        });
    }

    public void Refresh(string dataID)
    {
        int star = wpnConfig.Instance().getIntById(dataID, "highest_star");
        string name = wpnConfig.Instance().getById(dataID, "wpn_name");
        string des = wpnConfig.Instance().getById(dataID, "wpn_introduce");

        builder.Length = 0;
        // A star value of 5, for example, gives a gold "5" plus text 668, then two spaces and the
        // name, with the grey introduction on the next line.
        builder.Append("<color=#FFA300>");
        builder.Append(star);
        builder.Append(ChooseTextHandle.getFontContent(668) + "</color>");
        builder.Append("  ");
        builder.Append(name);
        builder.Append("\n<color=#AFAFAF>");
        builder.Append(des);
        builder.Append("</color>");

        int id = wpnConfig.Instance().getIntById(dataID, "skill_ID");
        // A skill_ID of 0 or below leaves out the whole skill block.
        if (id > 0)
        {
            string skillDes = SkillConfig.Instance().getById(id.ToString(), "skill_describe");
            string skillName = SkillConfig.Instance().getById(id.ToString(), "skill_name");

            builder.Append("\n\n<color=#FFA300>" + ChooseTextHandle.getFontContent(248) + "</color>  ");
            builder.Append(skillName);
            builder.Append("\n<color=#AFAFAF>");
            builder.Append(skillDes);
            builder.Append("</color>");
        }

        desTxt.text = builder.ToString();
    }

    public void RefreshDes(string des)
    {
        desTxt.text = des;
    }
}
