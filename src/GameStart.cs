/*
 * Touches the guide manager singleton when the scene starts. Init, when run outside the editor,
 * instantiates the common/Crc prefab under this object and compares its stored value with a CRC
 * computed over classes.dex in the application package. It quits one second later on a mismatch or
 * on any exception.
 */
using System;
using UnityEngine;
using System.Globalization;

public class GameStart : MonoBehaviour
{
    private string str = "crc is";

	// Use this for initialization
	void Start ()
	{
	    GuideManager.Instance();
	}

    private void Init()
    {
        if (Application.isEditor)
        {
            //不生成来检验的 CRC
            return;
        }
        GameObject crcGo = Instantiate(Resources.Load<GameObject>("common/Crc")) as GameObject;
        crcGo.name = "CRC";
        crcGo.transform.SetParent(transform);
        GameCrc gc = crcGo.GetComponent<GameCrc>();
        try
        {
            uint crc = MgLib.CheckCrcInAPK(Application.dataPath, "classes.dex");
            // The stored value is parsed as a decimal number. A string that fails to parse throws
            // and reaches the catch, which also quits.
            uint ccsv = UInt32.Parse(gc.m_crcValue, NumberStyles.Number);

            if (ccsv == crc)
            {
                Debug.Log(" 0 1 0 1 0 ."); //CRC 验证有效

                str = "crc is: " + crc.ToString("X2") + " equals: " + ccsv.ToString("X2");
            }
            else
            {
                str = "crc is: " + crc.ToString("X2") + " not equals" + ccsv.ToString("X2");
                TimerUtil.In(1.0f, DestroySelf);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            TimerUtil.In(1.0f, DestroySelf);
        }
    }

    private void DestroySelf()
    {
        Application.Quit();
    }

    void OnGUI()
    {
    }
}
