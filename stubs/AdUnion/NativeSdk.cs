// Stand-in for the native (Java) side of the ad and pay SDK that Adunion4Unity reaches through
// AndroidJavaClass: com.sdkcallaside.UnityCallAsideOnline (ads), paycom.payaside.PayCallAsideOnline
// (payments) and com.unity3d.player.UnityPlayer (the current activity). There is no store and no ad
// network: it answers unpaid, as a player who pays nothing and watches no video would. Answers go,
// as the native side sends them, to handleResult on the object whose name it was given, on the
// next frame: a charge answers "status,payid,product" with status 0 (failed), a reward video
// answers "0" (not watched). Only a test's own call changes that, through the switches below.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Adunion
{
    public static class NativeSdk
    {
        // Test switches, for the next charge or video only; nothing in the game or the start sets them.
        public static bool NextChargePaid;
        public static bool NextVideoWatched;

        private static string s_adHandle;
        private static string s_payHandle;
        private static bool s_iconShown;
        private static float s_iconX;
        private static float s_iconY;
        private static float s_iconW;
        private static float s_iconH;

#pragma warning disable CA2255
        [ModuleInitializer]
        internal static void Register()
        {
            AndroidJavaRegistry.Register("com.sdkcallaside.UnityCallAsideOnline", new NativeClass(CallAd, null));
            AndroidJavaRegistry.Register("paycom.payaside.PayCallAsideOnline", new NativeClass(CallPay, null));
            AndroidJavaObject activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            AndroidJavaRegistry.Register("com.unity3d.player.UnityPlayer", new NativeClass(null, field => field == "currentActivity" ? activity : Missing("field", field)));
        }
#pragma warning restore CA2255

        private static object CallAd(string method, object[] args)
        {
            switch (method)
            {
                case "init":
                case "shareFb":
                case "showExitDialog":
                case "showAlertDialog":
                case "showFullAd":
                    Debug.Log("[ad sdk] " + method + " " + string.Join(", ", args));
                    return null;
                case "setHandleName":
                    s_adHandle = (string)args[1];
                    return null;
                case "showVideo":
                    bool watched = NextVideoWatched;
                    NextVideoWatched = false;
                    Answer(s_adHandle, watched ? "1" : "0");
                    return null;
                case "showVideoIcon":
                    s_iconShown = true;
                    s_iconX = Convert.ToSingle(args[2]);
                    s_iconY = Convert.ToSingle(args[3]);
                    s_iconW = Convert.ToSingle(args[4]);
                    s_iconH = Convert.ToSingle(args[5]);
                    return null;
                case "hiddenVideoIcon":
                    s_iconShown = false;
                    return null;
                case "checkVideoIconClick":
                    return IconHit(Convert.ToSingle(args[0]), Convert.ToSingle(args[1]));
                default:
                    return Missing("method", method);
            }
        }

        private static object CallPay(string method, object[] args)
        {
            switch (method)
            {
                case "onCreate":
                    return null;
                case "setHandleName":
                    s_payHandle = (string)args[0];
                    return null;
                case "doCharge":
                    bool paid = NextChargePaid;
                    NextChargePaid = false;
                    string payId = Convert.ToString(args[0]);
                    Answer(s_payHandle, (paid ? "1," : "0,") + payId + "," + payId);
                    return null;
                default:
                    return Missing("method", method);
            }
        }

        // The icon sits at x%, y% (from the top) of a 1280x720 screen, w by h in size; the touch
        // is in screen points from the bottom left.
        private static bool IconHit(float x, float y)
        {
            if (!s_iconShown)
            {
                return false;
            }
            float cx = s_iconX / 100f * 1280f;
            float cy = (1f - s_iconY / 100f) * 720f;
            return Math.Abs(x - cx) <= s_iconW / 2f && Math.Abs(y - cy) <= s_iconH / 2f;
        }

        private static void Answer(string handle, string result)
        {
            Engine.Post(() =>
            {
                GameObject target = handle == null ? null : GameObject.Find(handle);
                if (target == null)
                {
                    Debug.LogWarning("[sdk] no object named '" + handle + "' for the result " + result);
                    return;
                }
                target.SendMessage("handleResult", result, SendMessageOptions.DontRequireReceiver);
            });
        }

        private static object Missing(string what, string name)
        {
            throw new InvalidOperationException("java.lang.NoSuch" + (what == "field" ? "FieldError" : "MethodError") + ": " + name);
        }

        private sealed class NativeClass : IAndroidJavaNative
        {
            private readonly Func<string, object[], object> m_call;
            private readonly Func<string, object> m_field;

            internal NativeClass(Func<string, object[], object> call, Func<string, object> field)
            {
                m_call = call;
                m_field = field;
            }

            public object CallStatic(string methodName, object[] args)
            {
                return m_call != null ? m_call(methodName, args) : Missing("method", methodName);
            }

            public object GetStatic(string fieldName)
            {
                return m_field != null ? m_field(fieldName) : Missing("field", fieldName);
            }
        }
    }
}
