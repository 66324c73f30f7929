/*
 * Sets up Bugly crash reporting through one shared instance; the private constructor stops other
 * code from making more. BuglyInit configures and starts the agent. A helper builds a dictionary
 * of screen, device, graphics and memory details to attach as extra log data.
 */
using UnityEngine;
using System.Collections.Generic;

public class BugReportManager
{
    const string BuglyAppIDForiOS = "YOUR_BUGLY_APP_ID";

    BugReportManager(){ }

    public static readonly BugReportManager instance = new BugReportManager();

    public void BuglyInit()
    {
        // The config calls come before InitWithAppId, and exception capture is turned on only
        // after initialisation.
        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.ConfigDefault("Bugly", FunctionSwitch.VERSION, "xlcw", 0);
        BuglyAgent.InitWithAppId(FunctionSwitch.BUGLYID);
        BuglyAgent.EnableExceptionHandler();
    }

    /// <summary>
    /// Each call builds a new dictionary. Add throws on a repeated key, so every key here must stay
    /// distinct.
    /// </summary>
    Dictionary<string, string> MyLogCallbackExtrasHandler()
    {
        BuglyAgent.PrintLog(LogSeverity.Log, "extra handler");

        Dictionary<string, string> extraInfo = new Dictionary<string, string>();
        extraInfo.Add("ScreenSolution", string.Format("{0}x{1}", Screen.width, Screen.height));
        extraInfo.Add("deviceModel", SystemInfo.deviceModel);
        extraInfo.Add("deviceName", SystemInfo.deviceName);
        extraInfo.Add("deviceType", SystemInfo.deviceType.ToString());
        extraInfo.Add("deviceUId", SystemInfo.deviceUniqueIdentifier);
        // Numeric SystemInfo values are formatted as strings because the dictionary holds only
        // strings.
        extraInfo.Add("gDId", string.Format("{0}", SystemInfo.graphicsDeviceID));
        extraInfo.Add("gDName", SystemInfo.graphicsDeviceName);
        extraInfo.Add("gDVdr", SystemInfo.graphicsDeviceVendor);
        extraInfo.Add("gDVer", SystemInfo.graphicsDeviceVersion);
        extraInfo.Add("gDVdrID", string.Format("{0}", SystemInfo.graphicsDeviceVendorID));
        extraInfo.Add("graphicsMemorySize", string.Format("{0}", SystemInfo.graphicsMemorySize));
        extraInfo.Add("systemMemorySize", string.Format("{0}", SystemInfo.systemMemorySize));
        extraInfo.Add("UnityVersion", Application.unityVersion);

        return extraInfo;
    }
}
