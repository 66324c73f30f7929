// Guide ids sent with GUIDE_FINISH by the settings switches.
public static class GUIDE_MODE
{
    public const int AIM = 55;
}
