// Reasons passed with a reward to AddObjectManager and on to the reports.
public enum RewardType
{
    STARS = 10,
}
