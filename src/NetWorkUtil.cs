/*
 * Writes network messages to the Unity console behind a "[Net] " prefix.
 */
using UnityEngine;

public class NetWorkUtil
{
    public static void Log(string msg)
    {
        Debug.Log("[Net] " + msg);
    }
}
