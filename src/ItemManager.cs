/*
 * Counts live in a dictionary that initItems fills from the saved string, and every change writes
 * the whole dictionary back. initItems must therefore run first, or reads start at zero and the
 * next save replaces the stored counts with only the changed item.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// The player's item counts (materials, battle items, ...), kept as "id:count|id:count" in one
// saved string.
public class ItemManager
{
    private const string SAVE_KEY = "ItemData";
    public static ItemManager instance = new ItemManager();
    private Dictionary<int, ObscuredInt> m_items = new Dictionary<int, ObscuredInt>();

    public void initItems()
    {
        m_items.Clear();
        foreach (string pair in PlayerPrefs.GetString(SAVE_KEY, string.Empty).Split('|'))
        {
            string[] idCount = pair.Split(':');
            // Entries without exactly one colon, such as the empty entry from an empty save, are
            // skipped; a non-numeric part makes int.Parse throw.
            if (idCount.Length == 2)
            {
                m_items[int.Parse(idCount[0])] = int.Parse(idCount[1]);
            }
        }
    }

    public int getItemNumById(int id)
    {
        ObscuredInt num;
        // Ids never stored read as 0.
        return m_items.TryGetValue(id, out num) ? (int)num : 0;
    }

    // num may be negative to spend items.
    public void AddItem(int id, int num)
    {
        // For example, holding 3 and calling AddItem(id, -1) stores and saves 2.
        SetItemNum(id, getItemNumById(id) + num);
    }

    public void SetItemNum(int id, int num)
    {
        m_items[id] = num;
        // The string is rebuilt in full on every change, e.g. {5:2, 7:10} becomes "5:2|7:10".
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<int, ObscuredInt> item in m_items)
        {
            pairs.Add(item.Key + ":" + item.Value);
        }
        PlayerPrefs.SetString(SAVE_KEY, string.Join("|", pairs));
        PlayerPrefs.Save();
    }
}
