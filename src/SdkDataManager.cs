/*
 * Holds string ids for payment points and picks which level number to report for one. It reports
 * the current level for the victory, failure and guide points and the highest saved level for
 * every other value.
 */
using UnityEngine;

public class SdkDataManager
{
    // 付费点

    public const string pos_default = "0";
    /// <summary>
    /// Ids "0" to "12" are constants; from "13" on they are static fields, which can be reassigned
    /// at runtime.
    /// </summary>
    public const string pos_shengLi = "1";
    public const string pos_shiBai = "2";
    public const string pos_jinRuZhu = "3";
    public const string pos_shangDianTui = "4";
    public const string pos_wuJinTui = "5";
    public const string pos_fanHuiZhuTui = "6";
    public const string pos_shanJin1Tui = "7";
    public const string pos_shanJin2Tui = "8";
    public const string pos_huoDong = "9";
    public const string pos_zhuJieMain = "10";
    public const string pos_shop = "11";
    public const string pos_guide = "12";
    public static string pos_buZu = "13";
    public static string pos_shanJin3Tui = "14";
    public static string pos_zhuangBei = "15";
    public static string pos_wuQi = "16";
    public static string pos_zhanDou = "17";
    public static string pos_pvpShop = "18";
    public static string pos_pvp = "19";
    public static string pos_pvpLack = "20";
    public static string pos_pvpSuccess = "21";
    public static string pos_pvpFailure = "22";



    public static string GetLevel(string pos)
    {
        // String == compares contents, so an equal string from any source matches; for example,
        // "12" returns the current level.
        if(pos == pos_shengLi || pos == pos_shiBai || pos == pos_guide)
        {
            return GetNowLevel();
        }
        else
        {
            return GetMaxLevel();
        }
    }

    public static string GetMaxLevel()
    {
        return SaveManager.Instance.GetMaxLevel().ToString();
    }

    public static string GetNowLevel()
    {
        return GlobalLevelData.Instance.levelNum.ToString();
    }
}
