using UnityEngine;

// One day of the monthly sign-in board ("attItem_N" for day N): its award, the VIP double mark,
// and the signed mark once day N is signed.
public class AttendanceItem : MonoBehaviour
{
    public void CreateItemStatus(int itemId, int itemType, int itemNum, int vipLevel)
    {
        GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
        info.objectId = itemId;
        info.objectType = (GameDefine.EN_ObjectType)itemType;
        info.objectNum = itemNum;
        AwardItem.Show(transform, info, null);
        transform.Find("VipImage").gameObject.SetActive(vipLevel == 1);
        int day = int.Parse(name.Substring(name.LastIndexOf('_') + 1));
        transform.Find("FinishImage").gameObject.SetActive(day <= SaveManager.Instance.GetAttendanceMonthDay());
    }

    public void finishStatus()
    {
        transform.Find("FinishImage").gameObject.SetActive(true);
    }
}
