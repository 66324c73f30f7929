using UnityEngine;

// The build's switches, with their release values.
public static class FunctionSwitch
{
    public const string VERSION = "1.1.0";
    // SdkManager.EN_SdkType of the build: e_sdkpay, the AdUnion pay SDK.
    public const int SDK = 4;
    public const string CHANNEL = "1001";
    public const string CHANNEL_NAME = "official";
    public const string GAMEID = "1001";
    public const string BUGLYID = "0";
    // Name of the AudioMgr object that TitleMain creates and keeps across scenes.
    public const string AUDIOMGR = "AudioMgr";
    public static bool m_isDebug = false;
    public static bool m_isGuide = true;

    // The device's id, sent as the machine code.
    public static string UID
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }
}
