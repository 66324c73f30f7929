/*
 * Loads per-page map layout from the levelUI table into a lazily created singleton. Each row index
 * i gets a page number, map and title image names, and five level positions. Each page is kept in
 * the mapData array and in the allMap dictionary under the same key i.
 */
using UnityEngine;
using System.Collections.Generic;
public class MapDataManager
{
    private static MapDataManager m_instance;
    public static MapDataManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                // Double-checked locking: the second null check stops two threads that both passed
                // the first check from each building an instance.
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new MapDataManager();
                    }
                }
            }
            return m_instance;
        }

    }
    private static readonly object lockHelper = new object();

    public class MapData
    {
        public int map_page;
        public string map_image;
        public string map_title_image;
        public Vector3[] level_Pos;
    }

    public MapData[] mapData;
    public int pageNum;
    public Dictionary<int, MapData> allMap = new Dictionary<int, MapData>();

    public MapDataManager()
    {
        pageNum = levelUI.Instance().num();
        mapData = new MapData[pageNum];

        for (int i = 0; i < pageNum; ++i)
        {
            mapData[i] = new MapData();

            mapData[i].map_page = levelUI.Instance().getInt(i,"map_Page");
            mapData[i].map_image = levelUI.Instance().getById(i.ToString(), "map_Pic");
            mapData[i].map_title_image = levelUI.Instance().getById(i.ToString(), "map_Title_Pic");
            
            mapData[i].level_Pos = new Vector3[5];
            for (int j = 0; j < mapData[i].level_Pos.Length; ++j)
            {
               ref Vector3 vec = ref mapData[i].level_Pos[j];
               // For j=0 this reads columns level_1_X and level_1_Y, and z is always 0. The ref
               // local writes straight into the array slot.
               vec = new Vector3(levelUI.Instance().getInt(i, "level_" + (j + 1) + "_X"),
                   levelUI.Instance().getInt(i, "level_" + (j + 1) + "_Y"), 0);
            }

            allMap[i] = mapData[i];
        }
    }
}
