using SimpleJSON;

// The pay SDK's settings as the SDK reports them (BuyCallBackManager.SDKCallBack): which way
// real-money goods are paid. UseNewUI tells whether the new lobby gift board is showing.
public class NewPayManager
{
    private static NewPayManager m_instance = new NewPayManager();
    private EN_PAYMENT m_payment = EN_PAYMENT.SDK;
    public bool UseNewUI;

    public static NewPayManager Instance
    {
        get { return m_instance; }
    }

    public void GetNewPayConfig(JSONNode node)
    {
        if (node["pay_type"] != null)
        {
            m_payment = (EN_PAYMENT)node["pay_type"].AsInt;
        }
    }

    public EN_PAYMENT GetSdkName()
    {
        return m_payment;
    }
}
