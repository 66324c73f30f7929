// Which screen sent a request, for the network log.
public enum httpRequestSource
{
    ENUM_UI_GET_HONOR = 100,
    ENUM_UI_RUSH_TO_GAMESTART,
}
