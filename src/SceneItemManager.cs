/*
 * Spawns one random pickup at a time in the scene. LoadConfigData reads a level's renew interval
 * and three weighted item entries. The create event places an item after a random delay, at the
 * midpoint of two neighbouring cover points. The destroy event reports the collected item's ID and
 * clears CurrentItem, so the next create can proceed. Both event handlers are registered in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneItemManager:SingletonCS<SceneItemManager>
{
    public class SceneItemData
    {
        public int ID;
        public int Weight;
        public string PrefabName;
    }

    public class UDSceneItemData
    {
        public float BeginRenewTime;
        public float EndRenewTime;
        public List<SceneItemData> list = new List<SceneItemData>();
    }

    public SceneItem CurrentItem;
    SceneItemData mData;
    UDSceneItemData udData;
    bool IsNeedCreate = false;

    public SceneItemManager()
    {
        vp_GlobalEvent.Register(EventName.SCENEITEMCREATE, Create);
        vp_GlobalEvent.Register(EventName.SCENEITEMDESTROY, Destroy);
    }

    /// <summary>
    /// 加载配置数据
    /// </summary>
    public void LoadConfigData(CSVReader csvData, string id)
    {
        udData = new UDSceneItemData();
        // A renew value of "-1" turns spawning off, and the item list then stays empty.
        IsNeedCreate = csvData.getById(id, "renew").Equals("-1") ? false : true;
        if (IsNeedCreate)
        {
            // The value holds two delays in seconds: "10|20" gives a minimum of 10 and a maximum
            // of 20.
            udData.BeginRenewTime = float.Parse(csvData.getById(id, "renew").Split('|')[0]);
            udData.EndRenewTime = float.Parse(csvData.getById(id, "renew").Split('|')[1]);
            // Always three entries; the id and weight column names are used as they appear in the
            // table.
            for (int i = 1; i <= 3; i++)
            {
                SceneItemData data = new SceneItemData();
                data.ID = csvData.getIntById(id, "itms_" + i);
                data.Weight = csvData.getIntById(id, "items_" + i + "_weight");
                data.PrefabName = "items/scene_model/" + items.Instance().getById(data.ID.ToString(),"items_prefabs");
                udData.list.Add(data);
            }
        }
    }

    float RandomRenewTime()
    {
        // UnityEngine.Random.Range with floats may return either end of the range.
        float time = UnityEngine.Random.Range(udData.BeginRenewTime, udData.EndRenewTime);
        return time;
    }

    /// <summary>
    /// Weighted pick. Weights 1, 3 and 6 give a total of 10. A roll of 4.5 passes the first entry
    /// (4.5 &gt; 1, leaving 3.5), passes the second (3.5 &gt; 3, leaving 0.5) and takes the third.
    /// An empty list returns null.
    /// </summary>
    SceneItemData RandomData()
    {
        int count = udData.list.Count;
        float weight = 0;
        for (int i = 0; i < count; i++)
        {
            weight += udData.list[i].Weight;
        }
        SceneItemData tempData = null;
        float randomNum = UnityEngine.Random.value * weight;
        for (int i = 0; i < count; i++)
        {
            if (randomNum <= udData.list[i].Weight)
            {
                tempData = udData.list[i];
                break;
            }
            randomNum -= udData.list[i].Weight;
        }
        return tempData;
    }

    SceneItem CreateSceneItem(SceneItemData data, Vector3 targetPos)
    {
        UnityEngine.Object obj = Resources.Load(data.PrefabName);
        // A missing prefab is only logged; execution continues to Instantiate with that null
        // object.
        if (obj == null)
        {
            LogSystem.Logger.LogError("can not find the " + data.PrefabName);
        }
        GameObject item = UnityEngine.MonoBehaviour.Instantiate(obj, targetPos, Quaternion.identity) as GameObject;
        CurrentItem = item.GetComponent<SceneItem>();
        return CurrentItem;
    }

	void Create()
    {
        // The CurrentItem check keeps a second item from being placed while one still exists.
        if (IsNeedCreate && CoversManager.Instance != null && CurrentItem == null)
        {
            int posCount = CoversManager.Instance.GetPosListCount();
            // At least two cover points are needed to form a pair, which guarantees one of the
            // branches below is taken.
            if (posCount > 1)
            {
                float randomTime = RandomRenewTime();
                int randomIndex = UnityEngine.Random.Range(0, posCount);
                int randomIndex0 = randomIndex;
                int randomIndex1 = 0;
                int randomIndex2 = 0;

                //get random create position
                if (randomIndex0 + 1 < posCount)
                {
                    randomIndex1 = randomIndex0;
                    randomIndex2 = randomIndex0 + 1;
                }
                else if (randomIndex0 - 1 >= 0)
                {
                    randomIndex1 = randomIndex0;
                    randomIndex2 = randomIndex0 - 1;
                }
                CoversManager.CoverPointEntry coverPoint1 = CoversManager.Instance.getItemByIndex(randomIndex1);
                CoversManager.CoverPointEntry coverPoint2 = CoversManager.Instance.getItemByIndex(randomIndex2);
                Vector3 center = (coverPoint1.targetPosition + coverPoint2.targetPosition) / 2;
                // The position is fixed now, but the item is created only when the timer runs out.
                TimerUtil.In(randomTime, () =>
                {
                    DelayCreate(center);
                });
            }
        }
    }

    void DelayCreate(Vector3 targetPos)
    {
        // Kept in mData so Destroy can report the ID of the item that was collected.
        mData = RandomData();
        CurrentItem = CreateSceneItem(mData, targetPos);
    }

    void Destroy()
    {
        // Uses the data of the most recently created item, so it needs at least one DelayCreate to
        // have run.
        vp_GlobalEvent<int>.Send(EventName.ADDTEMPITEM, mData.ID);
        CurrentItem = null;
    }
}
