/*
 * Receives payment results from the native side on a persistent GameObject and runs a single-use
 * success callback. SetCallback stores the action, and handleResult parses the comma-separated
 * result; on success it invokes the stored action once and then clears it.
 */
using System;
using UnityEngine;


//这个脚本需要写到可持久保存的gameobject，在开始游戏时初始化
public class AdPayCallback : MonoBehaviour
{

   
    /// <summary>
    /// 支付成功的回调。
    /// </summary>
    public delegate void PaySuccessCallBack();
   
    private PaySuccessCallBack callback;
    private static AdPayCallback mInstance;
    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }
    }


    #region Unity's lifecircle

    void Awake()
    {

        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;

        DontDestroyOnLoad(gameObject);


    }

    #endregion

    /// <summary>
    /// 支付的回调
    /// </summary>
    /// <param name="result"></param>
    public void handleResult(string result)
    {

        Debug.Log("+++AdPayCallback handleResult: " + result);

        if(!string.IsNullOrEmpty(result))
        {
           string[] ret =  result.Split(',');
           // Expects at least three comma-separated fields with "1" first for success. For
           // example, "1,3,x" logs pay id 3 and pay string x. Any other first field leaves the
           // callback in place.
           if(ret[0].Equals("1"))
           {
             Debug.Log("+++AdPayCallback payid : " + ret[1]);
             Debug.Log("+++AdPayCallback payStr : " + ret[2]);
             CheckADFree(int.Parse(ret[1]));
               if (callback != null)
                {
               
                    callback();
                    // Cleared after firing so one success runs the action only once; a later
                    // payment needs a new SetCallback.
                    callback = null;
                }
           }
        }

    }




    /// <summary>
    /// 设置支付成功的回调。
    /// </summary>
    /// <param name="action"></param>
    public void SetCallback(PaySuccessCallBack action)
    {
        this.callback = action;
    }

    public void CheckADFree(int payID)
    {
    }
}
