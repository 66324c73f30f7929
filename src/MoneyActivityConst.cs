/*
 * Shared values for the money activities: the diamond cost of joining the grow-up activity, held
 * as an ObscuredInt, and display strings fetched by id from ChooseTextHandle once when the class
 * is initialised. In GrowUpCell, str1 and str2 wrap the level and str3 follows the diamond amount.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class MoneyActivityConst  {
    //成长
    public static ObscuredInt GROWUP_JOIN_DIAMOND = 1000;

    public static string str1 = ChooseTextHandle.getFontContent(696);
    public static string str2 = ChooseTextHandle.getFontContent(697);
    public static string str3 = ChooseTextHandle.getFontContent(176);
    public static string str4 = ChooseTextHandle.getFontContent(698);
    public static string str5 = ChooseTextHandle.getFontContent(699);
    public static string str6 = ChooseTextHandle.getFontContent(665);
    public static string str7 = ChooseTextHandle.getFontContent(700);
    public static string str8 = ChooseTextHandle.getFontContent(701);
    public static string str9 = ChooseTextHandle.getFontContent(198);
    public static string str10 = ChooseTextHandle.getFontContent(199);
    public static string str11 = ChooseTextHandle.getFontContent(702);
    public static string str12 = ChooseTextHandle.getFontContent(703);

}
