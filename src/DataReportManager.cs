/*
 * Gives the game one place to send analytics. Each public method passes its own name and arguments
 * to Report, which writes them as a single Debug.Log line. No method returns a value or changes
 * any field, so adding or removing calls leaves game state as it was. The enums name the sources,
 * directions, currencies and routes that callers pass along.
 */
using UnityEngine;

// Analytics: every report goes to the analytics service, here a log line; no report changes game
// state.
public class DataReportManager
{
    /// <summary>
    /// Members are numbered from 0 in the order listed (ITEM_WHERE 0, ITEM_SHOP 1, ITEM_FIGHT 2).
    /// Callers cast them to int, as DropItemDataManger does with ITEM_FIGHT, so new entries belong
    /// at the end.
    /// </summary>
    public enum EN_ITEMSOURCE
    {
        ITEM_WHERE, ITEM_SHOP, ITEM_FIGHT, ITEM_BASE, ITEM_BASEINTERFACE, ITEM_CARDBOARD, ITEM_DIALOGOPEN,
        ITEM_EQUIPUPGRADE, ITEM_WEAPONUPGRADE, ITEM_WEAPONUPSTAR, ITEM_WEAPON, ITEM_HONORSHOP, ITEM_PVPFIGHT,
        ITEM_MAINDIAMOND, ITEM_MAINGIFT, ITEM_MAINGOLD, ITEM_MAININTERFACE, ITEM_NOSTRENGTH, ITEM_WEALTHACTIVITY,
        ITEM_GOLDLOTTERYONCE, ITEM_GOLDLOTTERYTEN, ITEM_DIAMONDLOTTERYONCE, ITEM_DIAMONDLOTTERYTEN,
        ITEM_GOLDLUCKY, ITEM_DIAMONDLUCKY, ITEM_PVPAYSN_SUCCESS_PUSH, ITEM_PVPAYSN_FAILE_PUSH,
        ITEM_successPush, ITEM_failPush, ITEM_shopPush, ITEM_returnPush, ITEM_enterPush, ITEM_endnessPush,
        ITEM_golden_1Push, ITEM_golden_2Push, ITEM_golden_3Push,
    }

    /// <summary>
    /// These one-member enums set their values explicitly to 1 or 100, so a cast to int gives those
    /// numbers rather than 0.
    /// </summary>
    public enum EN_BUYSOURCE { B_HONOR = 1 }

    public enum EN_ITEMDIRECTION { ITEM_EQUIP = 1 }

    public enum EN_MONEYTYPE { MONEY_GOLD, MONEY_DIAMOND, MONEY_RMB }

    public enum EN_ADDITEMROUTE { e_Event = 100 }

    /// <summary>
    /// Created once, when the class is first used; every caller reaches the reports through this
    /// field.
    /// </summary>
    public static DataReportManager instance = new DataReportManager();

    /// <summary>
    /// Starts as ITEM_WHERE, the member numbered 0.
    /// </summary>
    public EN_ITEMSOURCE POP_PLACE = EN_ITEMSOURCE.ITEM_WHERE;
    public int STARS_TEMP;
    public float GameBeginTime;

    /// <summary>
    /// Joins the arguments with commas, each through its ToString, so an enum logs its name and a
    /// bool logs True or False: getGoldNew(3, 50, 1200) logs "DataReport getGold: 3, 50, 1200".
    /// </summary>
    void Report(string name, params object[] args)
    {
        Debug.Log("DataReport " + name + ": " + string.Join(", ", args));
    }

    /// <summary>
    /// Passes no arguments, so the line ends right after the colon.
    /// </summary>
    public void DataReportInit() { Report("Init"); }
    public void BouncedState(string id, bool show, string pos, string level) { Report("BouncedState", id, show, pos, level); }
    public void BuyGun(string name, object source) { Report("BuyGun", name, source); }
    public void CEChange(string name, int star, EN_ITEMSOURCE source, int oldCE, int newCE) { Report("CEChange", name, star, source, oldCE, newCE); }
    public void ConsumItemForUp(string name, int num, int reason) { Report("ConsumItemForUp", name, num, reason); }
    public void ConsumeItemForGame(int itemId, int typeId, int num, object reason) { Report("ConsumeItemForGame", itemId, typeId, num, reason); }
    public void CostHonorBuy(string name) { Report("CostHonorBuy", name); }
    public void DataEyeForBuy(BuyManager.EN_KindType kind) { Report("DataEyeForBuy", kind); }
    public void DataEyeForClose(BuyManager.EN_KindType kind, int pos) { Report("DataEyeForClose", kind, pos); }
    public void DataEyeForView(BuyManager.EN_KindType kind, int pos) { Report("DataEyeForView", kind, pos); }
    public void DotPointRecord(int point) { Report("DotPointRecord", point); }
    public void EquipLevelUp(int part, int level, EN_MONEYTYPE money, int cost) { Report("EquipLevelUp", part, level, money, cost); }
    public void GetHonor(int reason, long num, long total) { Report("GetHonor", reason, num, total); }
    public void GetItemForGame(int itemId, int typeId, int num, int reason) { Report("GetItemForGame", itemId, typeId, num, reason); }
    public void GetItemForUp(string name, int num, int reason) { Report("GetItemForUp", name, num, reason); }
    public void GetLeaseGun(string name, int reason) { Report("GetLeaseGun", name, reason); }
    public void GunStarUp(string name, int star, int oldLevel, int newLevel) { Report("GunStarUp", name, star, oldLevel, newLevel); }
    public void IntensifyCardPoint(string name, int star, int level) { Report("IntensifyCardPoint", name, star, level); }
    public void LevelAction(int level, int action) { Report("LevelAction", level, action); }
    public void LotteryGet(string name, int num, int reason) { Report("LotteryGet", name, num, reason); }
    public void MissionComplete(MissionDataManager.EN_MissionType type, string name) { Report("MissionComplete", type, name); }
    public void PaySdk(string id, string price, string result, string returnCode, string payMethod) { Report("PaySdk", id, price, result, returnCode, payMethod); }
    public void RecordButton(string name) { Report("RecordButton", name); }
    public void RecordFightButton(string name) { Report("RecordFightButton", name); }
    public void ReportEnter(EN_ITEMSOURCE source) { Report("ReportEnter", source); }
    /// <summary>
    /// Logs under getDiamond rather than the method's name, as getGoldNew logs under getGold;
    /// searches of the log need those names.
    /// </summary>
    public void getDiamondNew(int reason, int num, int total) { Report("getDiamond", reason, num, total); }
    public void getGoldNew(int reason, int num, int total) { Report("getGold", reason, num, total); }
    public void levelRecord(string level, int action) { Report("levelRecord", level, action); }
    public void useDiamond(BuyManager.EN_KindType kind, int num, int total) { Report("useDiamond", kind, num, total); }
    public void useGold(int reason, int num, int total) { Report("useGold", reason, num, total); }
}
