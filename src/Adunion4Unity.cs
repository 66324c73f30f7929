/*
 * Wraps the native Android ad and payment classes behind a lazily created singleton. The first
 * Instance access builds it: it looks up both native classes and the current activity, initialises
 * them, and creates the two callback GameObjects whose names are registered with the native side.
 * The other methods forward ad, icon, toast, share and payment requests through static native
 * calls. It keeps the current video icon's name and position for the touch checks that
 * AdVedioCallBack polls. It also stores a local-clock bonus day stamp in PlayerPrefs and offers
 * scene-debugging helpers.
 */
using System;
using UnityEngine;

public class Adunion4Unity
{



    private static Adunion4Unity mInstance;
    public static Adunion4Unity Instance
    {
        get
        {
            if (null == mInstance)
            {
                // mInstance is assigned before Init runs, so an Instance call made during Init
                // returns this object instead of building a second one.
                mInstance = new Adunion4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    private readonly string AdndroidAdPackageName = "com.sdkcallaside.UnityCallAsideOnline";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";

    private readonly string AndroidPayClassName = "paycom.payaside.PayCallAsideOnline";
    private AndroidJavaClass mAndroidAdClass;
    private AndroidJavaClass mAndroidPayClass;
    private AndroidJavaObject mActivity;
    /// <summary>
    /// ShowVideoIcon sets this and HiddenVideoIcon clears it. While it is false, both touch checks
    /// return false without asking the native side.
    /// </summary>
    private bool isShowVideoIcon = false;
     public string curIconName = "";
     /// <summary>
     /// Position code of the last shown icon, passed to ShowVideoAd when a tap lands on it.
     /// </summary>
     public string curIconPosition = "20";

    private void Init()
    {
        if (null == mAndroidAdClass)
        {
            mAndroidAdClass = new AndroidJavaClass(AdndroidAdPackageName);
        }

        if (null == mAndroidPayClass)
        {
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }

        if (null == mActivity)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass(UnityPlayerName);
            // Disposes the UnityPlayer class wrapper once the activity reference has been read.
            using (playerClass)
            {
                mActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        if( null != mAndroidAdClass && null != mActivity )
        {
             mAndroidAdClass.CallStatic("init",mActivity);
        }

        if( null != mAndroidPayClass && null != mActivity )
        {
             mAndroidPayClass.CallStatic("onCreate",mActivity);
        }

        GameObject go = new GameObject();
        go.name = "AdVedioCallBack";
        // The name is registered before the component is added. AddComponent runs
        // AdVedioCallBack.Awake, which stores that singleton and starts the gun popup freezer.
        SetHandleName(go.name);
        go.AddComponent<AdVedioCallBack>();

        GameObject goPay = new GameObject();
        goPay.name = "PayCallback";

        // The pay handle name is registered only when the pay class was found, but the
        // AdPayCallback object is created either way.
        if( null != mAndroidPayClass )
        {
              mAndroidPayClass.CallStatic("setHandleName",goPay.name);
        }
        
        goPay.AddComponent<AdPayCallback>();
    }

    private void SetHandleName(string name)
    {
         mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    /// <summary>
    /// 显示广告条
    /// </summary>
    /// <param name="position"></param>
    public void ShowBanner(string position)
    {
       // Any nonzero NoAds value suppresses banners. ShowFullScreenAd applies the same rule, while
       // rewarded videos are not gated.
       int noAds = PlayerPrefs.GetInt("NoAds",0);
       if(noAds != 0) return;

        Debug.Log("+++ ShowBanner: " + position);
      
    }


    public void CloseBanner()
    {
       Debug.Log("+++ CloseBanner: ");
    }


    /// <summary>
    /// 显示插屏
    /// </summary>
    /// <param name="type"></param>

    public void ShowFullScreenAd(string type)
    {
        int noAds = PlayerPrefs.GetInt("NoAds",0);
        if(noAds != 0) return;


        Debug.Log("+++ ShowFullScreenAd: "+ type);
        mAndroidAdClass.CallStatic("showFullAd", mActivity, type);
    }


     /// <summary>
    /// 显示视频广告
    /// </summary>
    /// <param name="type"></param>
    public void ShowVideoAd(string type)
    {
         Debug.Log("+++ ShowVideoAd: "+ type);

           mAndroidAdClass.CallStatic("showVideo", mActivity, type);


    }

    public void MoreGame()
    {
         Debug.Log("+++ MoreGame: ");
    }


    /// <summary>
    /// 弹出退出游戏的提示框
    /// </summary>
    public void ExitGame()
    {
        if (null != mAndroidAdClass)
        {
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog", mActivity,"Are you sure exit game?");
        }
    }


    /// <summary>
    /// 弹出提示字符串
    /// </summary>
    /// <param name="msg">Message.</param>
    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);

         mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }



    /// <summary>
    /// 显示视频赞助图标
    /// </summary>
    /// <param name="imgName">Image name.</param>
    /// <param name="position">Position.</param>
    public void ShowVideoIcon(string imgName,string position,int x,int y, int w, int h,bool animation)
    {
        Debug.Log("+++ ShowVideoIcon(): " + imgName);
        // Records the icon so the touch checks and LateUpdate know its name and position; the
        // rectangle values go straight to the native call.
        isShowVideoIcon = true;
        curIconName = imgName;
        curIconPosition = position;

        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x,y,w,h,animation);
    }


    /// <summary>
    /// Hiddens the video icon.
    /// </summary>
    public void HiddenVideoIcon()
    {
        Debug.Log("+++ HiddenVideoIcon()");
        isShowVideoIcon = false;
        // Clears the name but leaves curIconPosition at its last value.
        curIconName = "";
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }



    /// <summary>
    /// Determines whether this instance is bound new day.
    /// </summary>
    /// <returns><c>true</c> if this instance is bound new day; otherwise, <c>false</c>.</returns>
    public bool IsBoundNewDay()
    {
        // True when more than 86400 seconds (one day) have passed since SetBonusDay. With no
        // stored stamp, the default of 0 makes it true.
        return (Instance.GetFakeServerTime() - PlayerPrefs.GetInt("LastBonusTimeTicks", 0) > 86400);
    }

    /// <summary>
    /// 获取本地时间距1970年的秒数，这个时间只给签到使用
    /// </summary>
    /// <returns></returns>
    public long GetFakeServerTime()
    {
        System.DateTime UTC1970 = new DateTime(1970, 1, 1);
        // Uses local time, not UTC, minus a 1970 DateTime. Since 10,000,000 ticks make one second,
        // the result is whole seconds since then on the local clock.
        long serverTime = (DateTime.Now - UTC1970).Ticks / 10000000;
        return serverTime;
    }

    /// <summary>
    /// 标记签到时间。
    /// </summary>
    public void SetBonusDay()
    {
        // Narrowed to int because PlayerPrefs stores only 32-bit ints.
        PlayerPrefs.SetInt("LastBonusTimeTicks", (int)Instance.GetFakeServerTime());
    }

    /// <summary>
    /// 检查是否在视频icon区域
    /// </summary>
    public bool CheckInVideoIconArea()
    {
        if (isShowVideoIcon == false) return false;

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            float x = Input.GetTouch(0).position.x;
            float y = Input.GetTouch(0).position.y;

            // The touch position is passed in Unity screen coordinates, and the native side
            // decides whether it hits the icon.
            bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
            
            Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
            return flag;
        }
        return false;
    }




    /// <summary>
    /// 检查是否不在视频icon区域
    /// </summary>
    public bool CheckNoInVideoIconArea()
    {
        if (isShowVideoIcon == false) return false;

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            float x = Input.GetTouch(0).position.x;
            float y = Input.GetTouch(0).position.y;
            bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
            Debug.Log("+++ CheckNoInVideoIconArea : x: " + x + " y: " + y + "flag: " + (flag == false));
            // The negation of the same native hit test, so a tap on the icon gives true from
            // CheckInVideoIconArea and false here.
            return flag == false;
        }
        return false;
    }


    /// <summary>
    /// 调用安卓端的FB接口分享
    /// </summary>
    public void ShareFB()
    {
        Debug.Log("+++ ShareFB");
        mAndroidAdClass.CallStatic("shareFb", mActivity);
    }


    /// <summary>
    /// 调试Log.
    /// </summary>
    /// <param name="msg">Message.</param>
    public static void Log(System.Object msg)
    {
        Debug.Log(msg);
    }



    /// <summary>
    /// 打印go上所有组件
    /// </summary>
    /// <param name="go"></param>
    public void LogComponentsName(GameObject go)
    {
        Component[] components = go.GetComponents<Component>();
        string names = "+++ GameObject " + go.name + " has components as follow: ";
        foreach (Component component in components)
        {
            names = names + "\n" + component.GetType();
        }
        Debug.Log(names);
    }


    /// <summary>
    /// 打印go上所有子物体的名字
    /// </summary>
    /// <param name="go"></param>
    public void LogGOsChildsName(GameObject go)
    {
        // GetComponentsInChildren includes go itself and, by default, only active objects.
        Transform[] childs = go.GetComponentsInChildren<Transform>();
        string names = "+++ GameObject " + go.name + " has childs as follow: ";
        foreach (Transform trans in childs)
        {
            names = names + "\n" + trans.name;
        }
        Debug.Log(names);
    }





    /// <summary>
    /// 隐藏go的孩子
    /// </summary>
    /// <param name="go"></param>
    /// <param name="name"></param>
    public void HideGOsChild(GameObject go, string name)
    {
        Transform[] childs = go.GetComponentsInChildren<Transform>();
        foreach (Transform trans in childs)
        {
            // Every matching descendant is hidden, not just the first; go itself is also matched.
            if (trans.name.Equals(name))
            {
                trans.gameObject.SetActive(false);
            }
        }
    }

   /// <summary>
   /// Maps product strings to pay ids by index: Pay(string) sends the index where the string is
   /// found.
   /// </summary>
   public static string[] proArr = new string[]{"1", "2", "5",  "3", "12","13","14", "8","9" ,"6" , "7", "4"};

    public void Pay(int payid)
    {

        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            mAndroidPayClass.CallStatic("doCharge", payid);
        }

    }

    public void Pay(string payStr)
    {

        Debug.Log("+++ pay : " + payStr);

        // For example, "5" sits at index 2, so Pay(2) is called; a string not in the array falls
        // back to Pay(3).
        for(int i = 0; i < proArr.Length; i++)
        {
            if(proArr[i].Equals(payStr))
            {
                Pay(i);
                return;
            }
        }

        Pay(3);
    }
    
    #region
    /// <summary>
    /// 显示获取赞助的图标
    /// </summary>
    public void ShowVideoIcon()
    {
        ShowVideoIcon("doublereward_icon", "14",0,0,0,0,true);
    }

     


     public void ShowFakeLoading()
    {
        Debug.Log("+++ ShowFakeLoading");
        // Calls the native icon method directly, so isShowVideoIcon and curIconName stay unchanged
        // and the touch checks ignore this loading image.
        mAndroidAdClass.CallStatic("showVideoIcon", "loading", "14",50,50,1280,720,false);
    }
}

#endregion
