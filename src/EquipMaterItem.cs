using UnityEngine;
using UnityEngine.UI;

// One material an upgrade needs: its icon and "owned/needed" (red while short); a click opens the
// panel telling where the material is found.
public class EquipMaterItem : MonoBehaviour
{
    private int m_id;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => vp_GlobalEvent<int>.Send(EventName.ITEMSOURCEOFGETOPEN, m_id));
    }

    public void InitUIByPartDAta(ST_MATERS mater)
    {
        m_id = mater.m_id;
        transform.Find("Icon").GetComponent<Image>().sprite = IconManager.Instance.GetSpriteOfItemByItemId(mater.m_id);
        int have = ItemManager.instance.getItemNumById(mater.m_id);
        transform.Find("NumText").GetComponent<Text>().text = string.Format(have < mater.m_count ? "<color=#ff0000>{0}</color>/{1}" : "{0}/{1}", have, mater.m_count);
    }
}
