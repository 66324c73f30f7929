/*
 * Small shared helpers: the -1 no-value marker, number formatting, background scaling against a
 * 1280x720 layout, and an MD5 hex digest.
 */
using System;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;

public static class Tools
{
    //用来做无value值的特殊记录
    public const int m_none = -1;

    //屏幕高和宽
    public const float m_width = 1280;
    public const float m_height = 720;

    public static int getEffectiveValue(int value)
    {
        // Turns the -1 no-value marker, which CSVReader's numeric getters return on a miss, into
        // 0; any other value is returned unchanged.
        if (value != -1)
        {
            return value;
        }
        return 0;
    }

    //把float类型的值转换成百分比字符串
    public static string getPercentToFloat(float value)
    {
        // Going through decimal keeps float noise out of the text: 0.125f gives "12.5%", and
        // trailing zeros are dropped, so 0.5f gives "50%".
        return (Convert.ToDecimal(value) * 100).ToString("0.############################") + "%";
    }

    //2个浮点数相加的值 去掉后面的多余的0 保留1位小数
    public static string GetTwoValueAdd(float arg0, float arg1)
    {
        return (Convert.ToDecimal(arg0) + Convert.ToDecimal(arg1)).ToString("0.############################");
    }

    //根据宽高设置背景图片缩放比
    public static void setFitBGScale(Transform bg)
    {
        float _tmpX = Screen.width / m_width;
        float _tmpY = Screen.height / m_height;

        // Uses the larger ratio so the background covers the screen: 1920x1080 gives 1.5 on both
        // axes, and 2400x1080 gives 1.875.
        if (_tmpX > _tmpY)
        {
            bg.localScale = new Vector3(_tmpX, _tmpX, _tmpX);
        }
        else
        {
            bg.localScale = new Vector3(_tmpY, _tmpY, _tmpY);
        }
    }

	// Md5加密串
	public static string md5(string source)
	{
		MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
		byte[] hashCode = Encoding.UTF8.GetBytes(source);
		hashCode = md5Hasher.ComputeHash(hashCode, 0, hashCode.Length);
		md5Hasher.Clear();
		string code = string.Empty;
		for (int i = 0; i < hashCode.Length; i++)
		{
			// Each byte becomes two lowercase hex digits, so the 16-byte hash yields 32
			// characters.
			code += System.Convert.ToString(hashCode[i], 16).PadLeft(2, '0');
		}
		code = code.PadLeft(32, '0');
		return code;
	}
}
