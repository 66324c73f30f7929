/*
 * Payment and platform glue held in a lazily created singleton whose feature flags come from row 0
 * of the ANDROID_CONFIG table. Buy records the price, starts the platform payment through
 * Adunion4Unity and registers a callback that passes the result to BuyCallBack. BuyCallBack
 * reports the payment, raises buy events and, on success, grants the item and adds to the saved
 * spent-money total. SettleAdCount counts finished rounds in GlobalData.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using AdUnion;
using AdUnion.Miscellaneous;
using CodeStage.AntiCheat.ObscuredTypes;

public class SdkManager
{
    #region Unless Self SDK Method:
    public enum EN_SdkType
    {
        e_free,
        e_jiDi,
        e_egame,
        e_unipay,
        e_sdkpay,
    };
    /// <summary>
    /// Loaded once when the type is first used, before the instance field initializers below read
    /// its row 0.
    /// </summary>
    private static CSVReader ANDROID_CONFIG = ConfigManager.GetCsvData("ANDROID_CONFIG");
    public EN_SdkType m_type = (EN_SdkType)FunctionSwitch.SDK;
    /// <summary>
    /// getInt returns -1 for a missing or non-numeric cell, so an absent flag reads as false.
    /// </summary>
    public bool isShowLogin = ANDROID_CONFIG.getInt(0, "isShowLogin") > 0;
    public bool isShow360 = ANDROID_CONFIG.getInt(0, "isShow360") > 0;
    public bool isShowMore = ANDROID_CONFIG.getInt(0, "isShowMore") > 0;
    public bool isLoadLoading = ANDROID_CONFIG.getInt(0, "isLoadLoading") > 0;
    public bool isShowCheap = ANDROID_CONFIG.getInt(0, "isShowCheap") > 0;
    public string hidePoint = ANDROID_CONFIG.get(0, "HidePoint");
    public string showType = ANDROID_CONFIG.get(0, "ShowType");

    private static SdkManager m_Manager = null;

    /// <summary>
    /// Creates the instance on the first call; unlike the table classes, there is no locking here.
    /// </summary>
    public static SdkManager GetInstance()
    {
        if (m_Manager == null)
        {
            m_Manager = new SdkManager();
        }
        return m_Manager;
    }

    public bool openBilling(string id, string name, string decribe, string fee)
    {
        // no use
        return false;
    }

    public void operatorSucceed(int feeValue)
    {
        // no use
    }
    public void operatorFail()
    {
        // no use
    }
    public void selfFail()
    {

    }

    public void Buy(string id, string posID = "0", int payType = 0)
    {
        SaveManager.Instance.SavePayTime();
        BuyManager.EN_KindType kind = BuyManager.GetInstance().GetKindIdByBuyId(id);
        BuyManager.KindsInfo info = BuyManager.GetInstance().GetKindsById(kind);
        m_goodPrice = (float)info.goodPrice;
        string goodPrice = "" + info.goodPrice;
        m_isSelfSdk = true;
        Adunion4Unity.Instance.Pay(id);
        // The callback reports success ("1") with payment method "free", so a purchase started
        // here ends in BuyCallBack's success branch.
        AdPayCallback.Instance.SetCallback(() =>
        {
            BuyCallBack(id, "1", goodPrice, "free", "");
        });
    }

    public void BuyCallBack(string id, string result, string goodPrice, string payMethod, string returnCode)
    {
        DataReportManager.instance.PaySdk(id, goodPrice, result, returnCode, payMethod);
        // Sent for both outcomes, before the result is checked.
        vp_GlobalEvent.Send(EventName.BUYSTATE);
        GlobalData.PayPlatform = payMethod;
        if ("1".Equals(result))
        {
            // m_isFirstPay is static and shared, so the tag is added only on the first success
            // while the flag is still true.
            if (m_isFirstPay)
            {
                DRAccount.addTag(ChooseTextHandle.getFontContent(486), string.Empty);
                m_isFirstPay = false;
            }
            BuyManager.GetInstance().AddObject(id);
            vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.GetInstance().CurBuyKindType, EN_PAYSTATE.e_success);
            DataReportManager.instance.DataEyeForBuy(BuyManager.GetInstance().GetKindIdByBuyId(id));
            // The price string is parsed and truncated, e.g. "12.5" adds 12 to m_rmb, and the new
            // total is then saved.
            MoneyActivityChange.m_rmb += (int)float.Parse(goodPrice);
            vp_GlobalEvent.Send(EventName.CHANGE_MONEY_ACTIVITY_TIPS);
            MoneyActivitySave.SaveActivityRmb();

        }
        else
        {
            vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.GetInstance().CurBuyKindType, EN_PAYSTATE.e_failed);

            // Picks the failure handler by which SDK started the payment; Buy always sets
            // m_isSelfSdk, so purchases started there go to selfFail.
            if (m_isSelfSdk)
            {
                selfFail();
            }
            else
            {
                if (isJiDiFail)
                {
                    operatorFail();
                }
            }
        }
    }

    public void Exit()
    {
        // no use
    }

    public void MoreGame()
    {
        // no use
    }

    public void sdkLogin()
    {
        // no use
    }

    public void sdkLoading()
    {
        GlobalData.Instance.Init();
        Adunion4Unity.Instance.CloseBanner();
    }

    public void sdkData()
    {
        // no use
    }
    public void openGameLoading()
    {
        // no use
    }

    public void closeGameLoading()
    {
        // no use
    }
    #endregion


    public float m_goodPrice;//当前计费点金额
    public bool m_isSelfSdk = false;//是计用自己的SDK计费
    public bool isJiDiFail;
    public static bool m_isFirstPay = true;


    #region google广告代码
    public bool isHaveGoogleAd()
    {
        return false;
    }

    public void showGoogleAD()
    {

    }
    #endregion

    public void doFacebookShare()
    {
        Debug.Log("+++ doFacebookShare");
        Adunion4Unity.Instance.ShareFB();
    }

    public void SettleAdCount()
    {
        // Increments the round counter once; the assignment stores the already incremented value.
        GlobalData.SettleTime = ++GlobalData.SettleTime;
        // Up to round 6, showSettleAD runs on even counts (2, 4, 6); after that it runs on odd
        // counts (7, 9, 11).
        if ((int)GlobalData.SettleTime <= 6)
        {
            if ((int)GlobalData.SettleTime % 2 == 0) //第二局后，每隔2局插入结算广告
                showSettleAD();
        }
        else //第二局后，每隔2局插入结算广告
        {
            if (((int)GlobalData.SettleTime - 1) % 2 == 0)
                showSettleAD();
        }
    }

    private void showSettleAD()
    {
    }
};
