// State of an online-time reward, as SaveManager.OnlineStates keeps it.
public enum EN_ACTIVITYSTATE
{
    UnBegin = 0,
    Begin = 1,
    CanGet = 2,
    GetOver = 3,
}
