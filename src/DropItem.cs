/*
 * Holds one battle drop: an item index plus its count, stored as an ObscuredInt.
 */
using CodeStage.AntiCheat.ObscuredTypes;

// 战斗掉落物品
public class DropItem
{
    public int itemId;                          // 物品索引
    public ObscuredInt itemCount;               // 物品数量

    /// <summary>
    /// Joins id and count with one space, e.g. itemId 1001 and count 5 give "1001 5".
    /// </summary>
    public override string ToString()
    {
        return itemId + " " + itemCount;
    }
}
