/// <summary>
/// VIP管理
/// </summary>
public class VipManage
{
    /// <summary>
    /// These rates are returned only while m_isBuyVip is true. For example, GetGoldAdd returns 0.2
    /// with VIP and 0 without.
    /// </summary>
    private float m_diamondDiscount = 1;
    private float m_expAdd = 0.5f;
    private float m_goldAdd = 0.2f;
    private float m_diamondAdd = 1f;
    private float m_scoreAdd = 0.1f;

    private bool m_isBuyVip = false;

    private static VipManage m_vipManager = null;

    public static VipManage GetInstance()
    {
        if (m_vipManager == null)
        {
            // Created on the first GetInstance call and reused after that, so the VIP flag is
            // shared by every caller.
            m_vipManager = new VipManage();
        }
        return m_vipManager;
    }

    /// <summary>
    /// 购买周卡vip
    /// </summary>
    /// <param name="isBuy"></param>
    public void SetIsBuyVip(bool isBuy)
    {
        m_isBuyVip = isBuy;
    }

    public bool GetIsBuyVip()
    {
        return m_isBuyVip;
    }

    /// <summary>
    /// Returns 1 without VIP; with the value set above, it also returns 1 with VIP.
    /// </summary>
    public float GetDiamondDiscount()
    {
        if (GetIsBuyVip())
        {
            return m_diamondDiscount;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Like the other add getters, this returns 0 without VIP and the stored rate with it, here
    /// 0.5.
    /// </summary>
    public float GetExpAdd()
    {
        if (GetIsBuyVip())
        {
            return m_expAdd;
        }
        else
        {
            return 0;
        }
    }

    public float GetGoldAdd()
    {
        if (GetIsBuyVip())
        {
            return m_goldAdd;
        }
        else
        {
            return 0;
        }
    }

    public float GetDiamondAdd()
    {
        if (GetIsBuyVip())
        {
            return m_diamondAdd;
        }
        else
        {
            return 0;
        }
    }

    public float GetScoreAdd()
    {
        if (GetIsBuyVip())
        {
            return m_scoreAdd;
        }
        else
        {
            return 0;
        }
    }

}
