/*
 * Handles rewarded-video results and decides which video icon goes on screen and what each
 * completed video grants. One stored callback runs each time handleResult receives "1", and every
 * SetCallback replaces it; the icon coroutines set it alongside the icon they show. LateUpdate
 * polls taps each frame through Adunion4Unity: a tap on the icon starts the video for the current
 * icon position, and a tap outside hides "pop" icons. Gun rewards keep per-gun watch counts in
 * PlayerPrefs and show the next unowned gun's icon after each view. A 60-second freezer gates the
 * gun popup.
 */
using System;
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;


//这个脚本需要写到可持久保存的gameobject，在开始游戏时初始化
public class AdVedioCallBack : MonoBehaviour
{
    public delegate void VideoRewardCallBack();
    /// <summary>
    /// Unlike the pay callback, it is not cleared after firing, so it runs again on every later
    /// success until replaced.
    /// </summary>
    private VideoRewardCallBack callback;
    private static AdVedioCallBack mInstance;
    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }
    }


    /// <summary>
    /// IEFreezer sets this false for 60 seconds after each LunchFreezer call; it starts false, and
    /// Awake starts the first freeze.
    /// </summary>
    public bool canShowGetGunPop = false;


    /// <summary>
    /// Persisted count of videos watched toward gun 1106. It is also appended to the popup image
    /// name, so a count of 1 selects "dragon_pop1".
    /// </summary>
    public int freeGun0State
    {
        get
        {
            return 
            PlayerPrefs.GetInt("FREEGUN_DRAGON", 0);
        }
        set
        {
            PlayerPrefs.SetInt("FREEGUN_DRAGON",value);
        }
    }


     public int freeGun1State
    {
        get
        {
            return 
            PlayerPrefs.GetInt("FREEGUN_BARRETTLIGHTING", 0);
        }
        set
        {
            PlayerPrefs.SetInt("FREEGUN_BARRETTLIGHTING",value);
        }
    }


    public int freeGun2State
    {
        get
        {
            return 
            PlayerPrefs.GetInt("FREEGUN_PHOENIX", 0);
        }
        set
        {
            PlayerPrefs.SetInt("FREEGUN_PHOENIX",value);
        }
    }

  



    #region Unity's lifecircle

    void Awake()
    {

        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;

        DontDestroyOnLoad(gameObject);


        LunchFreezer();
        

    }

    #endregion

   

    /// <summary>
    /// 广告的回调
    /// </summary>
    /// <param name="result"></param>
    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);

        if (!string.IsNullOrEmpty(result))
        {
            // Only the integer result 1 counts as a completed video.
            int ret = int.Parse(result);
            if (ret == 1)
            {
                Debug.Log("+++AdVedioCallBack");

                if (callback != null)
                {
                   
                    callback();
                   
                }
            }
        }

    }




    /// <summary>
    /// 设置视频的回调（只能设置一种回调，后设置的回调会覆盖前一种回调）
    /// </summary>
    /// <param name="action"></param>
    public void SetCallback(VideoRewardCallBack  action)
    {
        this.callback = action;
    }

    IEnumerator IEShowDelay(string adNumber)
    {
        Debug.Log("+++ IEnumerator IEShowDelay()");

        float time = 0;

        // Both branches use a zero delay, so the while loop never yields and the ad is requested
        // during the StartCoroutine call itself.
        if (adNumber == "11") //主界面开始广告
        {
            time = 0f;
        }
        else //主界面的插屏
        {
            time = 0f;
        }


        // Uses realtimeSinceStartup so the wait is not affected by Time.timeScale.
        float originTime = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < originTime)
        {
            yield return 0;
        }

        Adunion4Unity.Instance.ShowFullScreenAd(adNumber);
        Debug.Log("+++ Show Delay Ad after " + time +" seconds");
    }

    /// <summary>
    /// 延迟显示广告，主界面需要延迟显示开始游戏的广告
    /// </summary>
    /// <param name="adNumber"></param>
    public void ShowDelayFullScreen(string adNumber)
    {
        // Stopping first keeps at most one pending delayed ad. The string-based StopCoroutine only
        // stops coroutines started by name, which is why StartCoroutine uses the name too.
        CancelPauseAd();
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        StartCoroutine("IEShowDelay", adNumber);
    }


    /// <summary>
    /// 如果显示广告前还想点击按钮则需要取消这个过程
    /// </summary>
    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }

   
   



    public void LateUpdate()
    {
        // Both checks query the native hit test on the first touch's Began phase; with no icon
        // shown or no new touch, both return false.
        if ( Adunion4Unity.Instance.CheckInVideoIconArea() == true)
        {
            Adunion4Unity.Instance.ShowVideoAd(Adunion4Unity.Instance.curIconPosition);
        }

        // Only icons whose name contains "pop" are dismissed by tapping outside; the "_icon"
        // variants stay up.
        if( Adunion4Unity.Instance.CheckNoInVideoIconArea() == true && Adunion4Unity.Instance.curIconName.Contains("pop"))
        {
            //带有背景的图标
            Adunion4Unity.Instance.HiddenVideoIcon();
        }


    }


    public enum IconType
    {
        getGun = 0,//获得武器的图片
        getRedBag,//红包抢光
        quintuple,//5倍
        gold,//礼金
        battleChance,//战斗1次
        bigRpg,//火箭筒*3
        rpg,//火箭筒*1
        hp,//200绷带
        grenade,//手雷*3
    }


     public void ShowDelayIcon(IconType type)
     {
        StartCoroutine("IEShowDelayIcon", type);
     }

     public void CancelShowDelayIcon()
     {
          StopCoroutine("IEShowDelayIcon");
     }


    /// <summary>
    /// 延迟一帧显示视频图标
    /// </summary>
    /// <param name="type"></param>
    IEnumerator IEShowDelayIcon(IconType type)
    {
        // Waits one frame before showing anything; calling CancelShowDelayIcon in that frame stops
        // it.
        yield return null;

        switch(type)
        {
            case IconType.getGun:
            // Skipped while the 60-second freezer runs. Otherwise it restarts the freezer, so the
            // next gun popup is blocked for another 60 seconds, and then it shows this one after
            // 0.6 seconds.
            if(canShowGetGunPop == false) yield break;
            LunchFreezer();
            yield return new WaitForSeconds (0.6f);
            ShowGetGunIcon();
            break;

            case IconType.getRedBag:
            Adunion4Unity.Instance.ShowVideoIcon("redBag_pop", "21", 50,50,900,538,false);
            SetCallback(VideoReward_RedBag);
            break;

            case IconType.quintuple:
            ShowDelayFullScreen("12");

            // Range(0,100) returns 0 to 99, so 60 of the 100 values show the icon. No callback is
            // set here, so a completed video runs whatever was last set.
            if(UnityEngine.Random.Range(0,100) >= 40)
            {
                 Adunion4Unity.Instance.ShowVideoIcon("quintple_pop", "22", 50,50,814,590,false);
            }
           
            break;

            case IconType.gold:
            Adunion4Unity.Instance.ShowVideoIcon("gold_icon", "23", 80,80,449,246,false);
            SetCallback(VideoReward_Gold);
            break;

          case IconType.battleChance:
            Adunion4Unity.Instance.ShowVideoIcon("battleChance_pop", "25", 50,50,800,502,false);
            break;


            case IconType.bigRpg:
            Adunion4Unity.Instance.ShowVideoIcon("bigRpg_icon", "26", 50,99,395,113,false);
            break;

            case IconType.rpg:
            Adunion4Unity.Instance.ShowVideoIcon("rpg_icon", "27", 50,99,287,82,false);
            break;

                case IconType.grenade:
            Adunion4Unity.Instance.ShowVideoIcon("grenade_icon", "28", 50,99,287,84,false);
            break;


            case IconType.hp:
            Adunion4Unity.Instance.ShowVideoIcon("hp_icon", "29", 50,99,287,82,false);
            break;
        }
    }

    
    public void ShowGetGunIcon()
    {
        int w = 1063;
      int  h = 592;

        // Checks guns in order 1106, 1207, 1307 and shows the first whose IsNoHaveGunById is
        // true; if none match, no icon is shown.
        if(WeaponDataManager.instance.IsNoHaveGunById(1106) == true)
        {
            Adunion4Unity.Instance.ShowVideoIcon("dragon_pop" + freeGun0State, "20", 50,50,w,h,false);
            SetCallback(VideoReward_Gun0); 
        }
        else if(WeaponDataManager.instance.IsNoHaveGunById(1207) == true)
        {
            Adunion4Unity.Instance.ShowVideoIcon("barrett_lightning_pop" + freeGun1State, "20", 50,50,w,h,false);
            SetCallback(VideoReward_Gun1);
        }
        else if(WeaponDataManager.instance.IsNoHaveGunById(1307) == true)
        {
             Adunion4Unity.Instance.ShowVideoIcon("phoenix_pop" + freeGun2State, "20", 50,50,w,h,false);
            SetCallback(VideoReward_Gun2);
        }




      
     
    }

    #region 视频回调
    public void VideoReward_Gun0()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        // The setter writes PlayerPrefs, so the count survives restarts. Two views unlock 1106;
        // for example, after the first view the count is 1 and the toast asks for 1 more.
        freeGun0State++;

        string str;
        if(freeGun0State >= 2)
        {
            WeaponDataManager.instance.weaponUnLock(1106);
            str = "Get Dragon Phoenix!";
        }
        else
        {
            str = "You need to watch " + (2 - freeGun0State) + " more videos.";
        }
        
        Adunion4Unity.Instance.Toast(str);

        // Re-offers an icon for the first gun IsNoHaveGunById still reports, with its updated
        // count in the image name.
        ShowGetGunIcon();
    }

    public void VideoReward_Gun1()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        freeGun1State++;

        string str;
        // Five views unlock 1207; for example, at a count of 3 the toast asks for 2 more.
        if(freeGun1State >= 5)
        {
            WeaponDataManager.instance.weaponUnLock(1207);

            str = "Get Barrett lightning!";
        }
        else
        {
             str = "You need to watch " + (5 - freeGun1State) + " more videos.";
        }
        
        Adunion4Unity.Instance.Toast(str);

        ShowGetGunIcon();
    }

    public void VideoReward_Gun2()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        freeGun2State++;

        string str;
        // Same five-view rule as VideoReward_Gun1, applied to gun 1307.
        if(freeGun2State >= 5)
        {
            WeaponDataManager.instance.weaponUnLock(1307);
             str = "Get Phoenix Phoenix!";
        }
        else
        {
             str = "You need to watch " + (5 - freeGun2State) + " more videos.";
        }
        
        Adunion4Unity.Instance.Toast(str);

        ShowGetGunIcon();
    }

    public void VideoReward_RedBag()
    {
        GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();

        // The first call passes a freshly constructed info with its default fields and 9. The red
        // bag item, id 7001 with count 2, is then added with 39.
        AddObjectManager.Instance.AddObjectByObjectInfo(info, 9);

        info.objectType = GameDefine.EN_ObjectType.EN_OT_RedBag;
        info.objectId = 7001;
        info.objectNum = 2;

        AddObjectManager.Instance.AddObjectByObjectInfo(info, 39);
        

        Adunion4Unity.Instance.HiddenVideoIcon();


        string str = "Get Red Bag X2.";
        Adunion4Unity.Instance.Toast(str);
    }

    #endregion


    /// <summary>
    /// 获得5000金币
    /// </summary>
    public void VideoReward_Gold()
    {
        int num = 5000;

        PlayerDataManager.GetInstance().MoneyChange(num);

        string str = "Get " + num + " gold.";

        Adunion4Unity.Instance.Toast(str);
    }


    #region 获得冰冻状态

    
    public void LunchFreezer()
    {
        // Each call starts an independent 60-second timer; when timers overlap, the first one to
        // finish re-enables the gun popup.
        StartCoroutine("IEFreezer");
    }
    IEnumerator IEFreezer()
    {
        canShowGetGunPop = false;

        yield return new WaitForSeconds(60);

        canShowGetGunPop = true;
    }


    #endregion
}
