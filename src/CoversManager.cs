using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's cover points in the battle scene, in order along the line the player moves on:
/// the children of the scene object "covers". Each stage (NEWLEVEL) takes them up again and starts
/// the stage's pickups between them (SceneItemManager); a pickup collected is granted.
/// </summary>
public class CoversManager : MonoBehaviour
{
    public struct CoverPointEntry
    {
        public int index;
        public Vector3 targetPosition;
    }

    private static CoversManager m_instance;
    private List<CoverPointEntry> m_posList = new List<CoverPointEntry>();

    public static CoversManager Instance
    {
        get { return m_instance; }
    }

    void Awake()
    {
        m_instance = this;
        vp_GlobalEvent.Register(EventName.NEWLEVEL, ResetCovers);
        vp_GlobalEvent<int>.Register(EventName.ADDTEMPITEM, AddItem);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.NEWLEVEL, ResetCovers);
        vp_GlobalEvent<int>.Unregister(EventName.ADDTEMPITEM, AddItem);
    }

    void ResetCovers()
    {
        m_posList.Clear();
        Transform covers = GameObject.Find("covers").transform;
        for (int i = 0; i < covers.childCount; i++)
        {
            CoverPointEntry entry;
            entry.index = i;
            entry.targetPosition = covers.GetChild(i).position;
            m_posList.Add(entry);
        }
        SceneItemManager.Instance.LoadConfigData(GlobalLevelData.Instance.GetLevelConfigData(), EnemyBornManager.Instance.GetLevelConfigId());
        vp_GlobalEvent.Send(EventName.SCENEITEMCREATE);
    }

    // A pickup collected: one of the item.
    void AddItem(int _id)
    {
        DropItemDataManger.Instance.AddDropRealItemNumByType(_id, 1);
    }

    public int GetPosListCount()
    {
        return m_posList.Count;
    }

    public CoverPointEntry getItemByIndex(int _index)
    {
        return m_posList[_index];
    }
}
