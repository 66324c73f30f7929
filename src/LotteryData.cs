// One draw of a lottery: the reward it gave and whether it was the draw's final reward.
public class LotteryData
{
    public int RewardID;
    public bool FinalReward;
}
