// How a real-money good is paid: through the pay SDK, or with the Alipay and WeChat buttons of the
// three-way pay board. The number is the pay type handed to SdkManager.Buy.
public enum EN_PAYMENT
{
    SDK = 0,
    Alipay = 1,
    Wechat = 2,
}
