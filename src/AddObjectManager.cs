/*
 * Applies one granted or spent object, described by a GameDefine.ObjectInfo, to the player's
 * stored data, then reports it through DataReportManager. AddObjectByObjectInfo switches on
 * objectType and sends the signed objectNum to the matching manager: diamonds, gold, weapons,
 * items, energy, honor, models or drones. The list method runs each entry through it in order,
 * with the same reason code. For diamonds, gold and items, gains and costs are reported through
 * different calls. The drone case is the one place here that touches UI: it refreshes the drone
 * canvas when that canvas is shown.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * 玩家获得道具加到道具栏中的方法管理器
===================此类方法用于单机模式的道具获得，物体走完从场景消失后获取，道具等会直接计入玩家身上的属性中，加钱之类的方法=============
===================该类不管任何关于UI显示之类的东西，所有显示道具的东西都由其他方法获得，这些方法抛出结算界面（加钱之类）========= <br />
 * 
 * ==================饱加之前的逻辑可能有些乱============== <br />
 * 
 * */

/// <summary>
/// 物体加入道具
/// </summary>
public class AddObjectManager
{
    /// <summary>
    /// Created once when the class is first used. The constructor is public, but Instance only ever
    /// returns this object.
    /// </summary>
    static AddObjectManager m_instance = new AddObjectManager();

    // Reasons reported with honor gains.
    public static class JunXianAddType
    {
        public const int ADD_HONOR_HONORBUY = 101;
        public const int ADD_HONOR_RESURGENC = 102;
    }

    public AddObjectManager()
    {

    }

    /// <summary>
    /// 物体道具加入道具管理
    /// </summary>
    public static AddObjectManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    /*
    * 玩家获得道具加到道具栏中的方法
    * info：道具ID
    * ==================饱加之前的逻辑可能有些乱============== <br />
    */
    public void AddObjectByObjectInfo(GameDefine.ObjectInfo info, int reason)
    {
        Debug.Log("+++ AddObjectManager.AddObjectByObjectInfo" + info.objectId);
        // objectNum is signed, so one path handles both gains and costs. For example, diamonds
        // with objectNum -50 call DiamondsChange(-50) and report nothing, because only counts
        // above zero are reported.
        switch (info.objectType)
        {
            case GameDefine.EN_ObjectType.ObjectDiamond:
                PlayerDataManager.GetInstance().DiamondsChange(info.objectNum);
                if (info.objectNum > 0)
                {
                    // The balance is read after DiamondsChange, so the reported total already
                    // includes this gain.
                    DataReportManager.instance.getDiamondNew(reason, info.objectNum, PlayerDataManager.GetInstance().Diamonds);
                    DataReportManager.instance.LotteryGet("Diamond", info.objectNum, reason);
                }
                break;
            case GameDefine.EN_ObjectType.ObjectGold:
                PlayerDataManager.GetInstance().MoneyChange(info.objectNum);
                if (info.objectNum> 0)
                {
                    DataReportManager.instance.getGoldNew(reason, info.objectNum, PlayerDataManager.GetInstance().GoldMoney);
                    DataReportManager.instance.LotteryGet("Gold", info.objectNum, reason);
                }
                break;
            case GameDefine.EN_ObjectType.ObjectWeapen:
                // One specific weapon id also sets the guide mode status before the unlock. Every
                // other id skips this step.
                if (info.objectId == 1201)
                {
                    GuideManager.Instance().SetGuideModeStatus(3);
                }
                // objectNum is not used for weapons: the unlock takes only the id, and the report
                // below always gives a count of 1.
                WeaponDataManager.instance.weaponUnLock(info.objectId);
                string gunName = wpnConfig.Instance().getById(info.objectId.ToString(), "wpn_name");
                DataReportManager.instance.LotteryGet(gunName, 1, reason);
                break;
            case GameDefine.EN_ObjectType.ObjectItem:
                // The item is added with its signed count first. The item's type in the items
                // table then decides which report, if any, follows.
                ItemManager.instance.AddItem(info.objectId, info.objectNum);
                int itemType = items.Instance().getIntById(info.objectId.ToString(), "items_type");
                string itemName = items.Instance().getById(info.objectId.ToString(), "items_name");
                // For types 2 and 3, a cost is reported with its count negated. For example,
                // objectNum -3 reports 3 consumed. A count of 0 also takes the consumption branch
                // and reports 0.
                if (itemType == 2 || itemType == 3)
                {
                    if (info.objectNum > 0)
                    {
                        DataReportManager.instance.GetItemForUp(itemName, info.objectNum, reason);
                        DataReportManager.instance.LotteryGet(itemName, info.objectNum, reason);
                    }
                    else
                    {
                        DataReportManager.instance.ConsumItemForUp(itemName, -info.objectNum, reason);
                    }
                }
                else if (itemType == 1 || itemType == 999 || itemType == 5)
                {
                    int itemId;
                    int typeId;
                    if (itemType == 1)
                    {
                        // A fixed table from object id to report ids. Any id not listed falls back
                        // to 148 with typeId 13.
                        switch (info.objectId)
                        {
                            case 403:
                                itemId = 31;
                                typeId = 4;
                                break;
                            case 402:
                                itemId = 32;
                                typeId = 4;
                                break;
                            case 401:
                                itemId = 30;
                                typeId = 4;
                                break;
                            case 901:
                                itemId = 47;
                                typeId = 4;
                                break;
                            case 404:
                                itemId = 118;
                                typeId = 4;
                                break;
                            case 8012:
                                itemId = 119;
                                typeId = 4;
                                break;
                            default:
                                itemId = 148;
                                typeId = 13;
                                break;
                        }
                    }
                    else if(itemType == 5)
                    {
                        // Type 5 always maps to 95 with typeId 4. It also reports a lease under
                        // the item's name, whatever the sign of the count.
                        itemId = 95;
                        typeId = 4;
                        string leaseName = items.Instance().getById(info.objectId.ToString(), "items_name");
                        DataReportManager.instance.GetLeaseGun(leaseName, reason);
                    }
                    else
                    {
                        // For type 999, two ids have their own pairs, and all others share the 148
                        // and 13 fallback.
                        if (info.objectId == 901)
                        {
                            itemId = 47;
                            typeId = 10;
                        }
                        else if(info.objectId==7001)
                        {
                            itemId = 74;
                            typeId = 4;
                        }
                        else
                        {
                            itemId = 148;
                            typeId = 13;
                        }
                    }
                    if (info.objectNum > 0)
                    {
                        DataReportManager.instance.GetItemForGame(itemId, typeId, info.objectNum, reason);
                        // This repeats the itemName lookup above, with the same table and key.
                        string weedItemName = items.Instance().getById(info.objectId.ToString(), "items_name");
                        DataReportManager.instance.LotteryGet(weedItemName, info.objectNum, reason);
                    }
                    else
                    {
                        // For reason 16, the consumption report carries the current level's name
                        // in place of the numeric reason.
                        if (reason == 16)
                        {
                            DataReportManager.instance.ConsumeItemForGame(itemId, typeId, -info.objectNum, GlobalLevelData.Instance.GetCurrentSelectLevelName());
                        }
                        else
                        {
                            DataReportManager.instance.ConsumeItemForGame(itemId, typeId, -info.objectNum, reason);
                        }
                    }
                }
                break;
            case GameDefine.EN_ObjectType.ObjectEnergy:
                // Energy and honor go straight to their managers with no report here. Only honor
                // receives the reason code.
                EnergyMgr.Instance.AddEnergy(info.objectNum);
                break;
            case GameDefine.EN_ObjectType.ObjectHonor:
                CurrencyManager.Instance.AddHonor(info.objectNum, reason);
                break;
            case GameDefine.EN_ObjectType.ObjectModel:
                // A model grant saves role data with the argument 2 and reports under localized
                // text 471. objectId is not used.
                SaveManager.Instance.SaveRoleData(2);
                DataReportManager.instance.LotteryGet(ChooseTextHandle.getFontContent(471), info.objectNum, reason);
                break;
            case GameDefine.EN_ObjectType.ObjectDrone:
                // The drone is initialized first, so the refresh event carries the drone that was
                // just set. The event is only sent when the canvas exists and is active in the
                // hierarchy.
                SaveManager.Instance.IntializeDrone(info.objectId);
                if (MainFunc.m_droneCanvas != null && MainFunc.m_droneCanvas.activeInHierarchy)
                {
                    vp_TargetEvent<int>.Send(MainFunc.m_droneCanvas.transform, EventName.REFRESH_DRONE, SaveManager.Instance.CurDrone());
                }
                // Drone grants are reported only for reason 67. All other reasons apply the drone
                // silently.
                if (reason == 67)
                {
                    DataReportManager.instance.LotteryGet(ChooseTextHandle.getFontContent(472), info.objectNum, reason);
                }
                break;
            default:
                break;
        }
    }

    /*
    * 玩家获得道具加到道具栏中的方法<list> <br />
    * info：道具ID数组
    * ==================饱加之前的逻辑可能有些乱============== <br />
    */
    public void AddObjectByObjectInfoList(List<GameDefine.ObjectInfo> infoArr, int reason)
    {
        // Entries are applied in list order, and each one is applied fully before the next. A null
        // list throws NullReferenceException when the foreach starts.
        foreach (var info in infoArr)
        {
            AddObjectByObjectInfo(info, reason);
        }
    }
}
