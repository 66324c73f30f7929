/*
 * Holds port-and-route strings for the reward-collection and user-info services.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Ionic.Zlib;
using CODE_PMD;

public class PortMgr
{
    public static string CollectGetReward = "9080/collect_get_reward";
    public static string CollectRewardStatus = "9080/collect_reward_status";
    public static string FpsUserInfo = "9080/fps_user_info";
}
