using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The game's shared definitions. Files name the nested types either through the class or bare
/// after `using static GameDefine;`.
/// </summary>
public class GameDefine
{
    // Index into GamelanDir, the column of the MultiLanguage and MutiImageLan tables in use.
    public static int GAME_LANGUAGE = 0;
    public static string[] GamelanDir = { "Chinese", "English" };

    // Turntable and sign-in activities as the server last reported them.
    public static UDAct TURN_ACT;
    public static UDAct SIGN_ACT;

    // True when the time falls inside the sign-in activity's days (dates as yyyy/MM/dd).
    public static bool CheckActive(DateTime _time)
    {
        DateTime begin, end;
        return SIGN_ACT != null
            && DateTime.TryParse(SIGN_ACT.m_beginTime, out begin)
            && DateTime.TryParse(SIGN_ACT.m_endTime, out end)
            && _time.Date >= begin.Date && _time.Date <= end.Date;
    }

    // Counters that start again every day (SaveManager.addDailyDataByType).
    public enum DailyDataType
    {
        e_login,
        e_killNum,
        e_headShoot,
        e_fightLevel,
        e_weaponUp,
        e_equipUp,
        e_showVip,
    }

    // Reward and goods object types, as in the items_type, object_type and reward_type columns
    // and the server's award lists (0 is no object).
    public enum EN_ObjectType
    {
        ObjectGold = 1,
        ObjectDiamond = 2,
        ObjectItem = 3,
        ObjectWeapen = 4,
        ObjectEnergy = 5,
        ObjectHonor = 6,
        ObjectModel = 7,
        ObjectDrone = 8,
        EN_OT_RedBag = 9,
    }

    // Shop pages, as in the shop table's type column (1 to 6).
    public enum EN_GoodType
    {
        GoodDiamond = 1,
        GoodGold = 2,
        GoodWeapen = 3,
        GoodPresent = 4,
        GoodCheap = 5,
    }

    // Currency a good is paid with, as in the goods table's unit column.
    public enum EN_UnitType
    {
        UnitGold = 1,
        UnitDiamond = 2,
        UnitRMB = 3,
        UnitHonor = 4,
    }

    // Player models: "actor/player/Player@UIPlayer_" + number.
    public enum CHARACTER
    {
        C_Male = 1,
        C_FEMALE = 2,
    }

    public struct ObjectInfo
    {
        public int objectId;
        public EN_ObjectType objectType;
        public int objectNum;
    }

    public class P_RoleData
    {
        public ObscuredInt m_UniqueID;
        public ObscuredInt m_roleID;
        public ObscuredInt m_level;
        public ObscuredInt m_curExp;
        public ObscuredInt[] m_equipID;
        public ObscuredInt m_TouchSen;
        public bool m_IsEffectclose;
        public bool m_IsMusicClose;
    }

    public struct P_WeaponData
    {
        public ObscuredInt m_UniqueID;
        public ObscuredInt m_weaponID;
        public ObscuredInt m_weaponStar;
    }

    public struct P_ItemData
    {
        public ObscuredInt m_itemID;
        public ObscuredInt m_itemNum;
    }

    // Lifetime battle totals (SaveManager.SaveGameData).
    public class P_GameData
    {
        public ObscuredInt m_KillNum;
        public ObscuredInt m_HeadShootNum;
    }

    // Battle items; each value is the item's id in the items and item_use tables (GetItemId).
    public enum itemIDs
    {
        E_RPG = 401,
        E_Grenades = 402,
        E_Cure = 403,
    }

    public static string GetItemId(itemIDs _id)
    {
        return ((int)_id).ToString();
    }

    // Sent under "GlobalMessageType" and "TargetMessageType".
    public enum MessageType
    {
        E_BulletLandEvent,
        MSG_SKILLRELEASE,
        MSG_SKILLRELEASECLICK,
        MSG_CREAFESKILLEFFECT,
        MSG_CHANGEWEAPONDONE,
        MSG_GUIDECHANGEWEAPONDONE,
        MSG_BREAKSKILL,
        MSG_SPLITDESTORY,
        MSG_INITDAMAGEDATA,
        MSG_SINGLELIGHTCHAIN,
        MSG_DESTORYSCENEOBJ,
        MSG_CREATE_PLAYERUAC,
        MSG_PLAYERAGENTENABLE,
    }

    public enum E_EffectType
    {
        E_BulletLine,
    }

    public enum E_GameState
    {
        E_Normal,
        E_God,
        E_Dead,
    }

    public enum RoleActionType
    {
    }

    public enum ActionEvent
    {
        Event_Victory,
        Event_Dead,
    }

    public enum CannonState
    {
        S_Lock,
        S_UnLock,
        S_Scan,
        S_Idle,
        S_Aim,
        S_Fire,
        S_Die,
    }

    // Reasons passed to AddObjectManager for sign-in rewards.
    public static class EN_ReportSignType
    {
        public const int e_monthActValue = 12;
    }
}
