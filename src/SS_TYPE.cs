// The server a request goes to.
public static class SS_TYPE
{
    public const uint ACTIVITY = 2;
    public const uint GAME = 3;
}
