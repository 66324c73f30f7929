using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The collection-event panel of an adventure battle: counts the event items picked up, which fly
/// to its icon.
/// </summary>
public class UIBattleCollect : MonoBehaviour
{
    private Transform m_itemIcon;
    private Text m_countText;
    private int m_count;

    void Awake()
    {
        m_itemIcon = transform.Find("ItemIcon");
        m_countText = transform.Find("CountText").GetComponent<Text>();
        m_countText.text = "0";
        vp_GlobalEvent<ObscuredInt>.Register(EventName.COLLECTDROPITEM, AddItem);
    }

    void OnDestroy()
    {
        vp_GlobalEvent<ObscuredInt>.Unregister(EventName.COLLECTDROPITEM, AddItem);
    }

    private void AddItem(ObscuredInt _num)
    {
        m_count += _num;
        m_countText.text = m_count.ToString();
    }

    public Vector3 GetItemposition()
    {
        return m_itemIcon.position;
    }
}
