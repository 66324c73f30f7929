/// <summary>
/// Pairs a sort key with one shop row's GoodInfor record.
/// </summary>
public class UGoodData
{
    public int sortID;
    public ShopManager.GoodInfor data;
}
