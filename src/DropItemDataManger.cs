using System.Collections.Generic;

/// <summary>
/// What the battle has dropped for the player so far: gold, diamonds and items, by id. A drop is
/// granted the moment it is added, and the tally starts again with each battle (GAME_START).
/// </summary>
public class DropItemDataManger
{
    // Kinds of drops, numbered as GameDefine.EN_ObjectType.
    public enum EN_DropItemType
    {
        e_gold = 1,
        e_diamond = 2,
        e_item = 3,
    }

    // The ids the drop tables give gold and diamonds; any other id is a row of the items table.
    public const int GOLD_ID = 99999;
    public const int DIAMOND_ID = 99998;

    private static DropItemDataManger m_instance = new DropItemDataManger();
    private Dictionary<int, DropItem> m_drops = new Dictionary<int, DropItem>();

    private DropItemDataManger()
    {
        vp_GlobalEvent<int>.Register(EventName.GAME_START, Clear);
    }

    public static DropItemDataManger Instance
    {
        get { return m_instance; }
    }

    private void Clear(int _mode)
    {
        m_drops.Clear();
    }

    private static EN_DropItemType TypeOf(int _id)
    {
        return _id == GOLD_ID ? EN_DropItemType.e_gold : _id == DIAMOND_ID ? EN_DropItemType.e_diamond : EN_DropItemType.e_item;
    }

    public void AddDropRealItemNumByType(int _id, int _num)
    {
        DropItem item;
        if (!m_drops.TryGetValue(_id, out item))
        {
            item = new DropItem();
            item.itemId = _id;
            m_drops.Add(_id, item);
        }
        item.itemCount += _num;

        GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
        info.objectId = _id;
        info.objectType = (GameDefine.EN_ObjectType)TypeOf(_id);
        info.objectNum = _num;
        AddObjectManager.Instance.AddObjectByObjectInfo(info, (int)DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT);
    }

    public int GetDropRealItemNumByType(int _id)
    {
        DropItem item;
        return m_drops.TryGetValue(_id, out item) ? (int)item.itemCount : 0;
    }

    public int GetDropItemNumByType(EN_DropItemType _type)
    {
        int num = 0;
        foreach (DropItem item in m_drops.Values)
        {
            if (TypeOf(item.itemId) == _type)
            {
                num += item.itemCount;
            }
        }
        return num;
    }

    // The items dropped, without the gold and diamonds.
    public Dictionary<int, DropItem> GetItems()
    {
        Dictionary<int, DropItem> items = new Dictionary<int, DropItem>();
        foreach (DropItem item in m_drops.Values)
        {
            if (TypeOf(item.itemId) == EN_DropItemType.e_item)
            {
                items.Add(item.itemId, item);
            }
        }
        return items;
    }
}
