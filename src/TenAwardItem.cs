using UnityEngine;

// One slot of the draw results board.
public class TenAwardItem : MonoBehaviour
{
    public void Refresh(GameDefine.ObjectInfo info, string iconName = null)
    {
        AwardItem.Show(transform, info, iconName);
        gameObject.SetActive(true);
    }
}
