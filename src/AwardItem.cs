using UnityEngine;
using UnityEngine.UI;

// A reward slot on a board: the object's frame, icon and count.
public class AwardItem : MonoBehaviour
{
    public void UpdateUI(GameDefine.ObjectInfo info)
    {
        Show(transform, info, null);
    }

    // Fills a slot's "Background", "Icon" and "NumText" children; a weapon shows its own picture,
    // and iconName, when given, replaces the icon.
    public static void Show(Transform slot, GameDefine.ObjectInfo info, string iconName)
    {
        Image icon = slot.Find("Icon").GetComponent<Image>();
        if (!string.IsNullOrEmpty(iconName))
        {
            icon.sprite = IconManager.Instance.GetSpriteByImgName(iconName);
        }
        else if (info.objectType == GameDefine.EN_ObjectType.ObjectWeapen)
        {
            icon.sprite = IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(info.objectId.ToString(), "wpn_config"));
        }
        else
        {
            icon.sprite = IconManager.Instance.GetSpriteOfItemByItemId(info.objectId);
        }
        slot.Find("Background").GetComponent<Image>().sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(info.objectType, info.objectId);
        slot.Find("NumText").GetComponent<Text>().text = "X" + info.objectNum;
    }
}
