public class HStoreData
{
	public BuyManager.EN_KindType KindID;//类型ID
	public string KindName;              //类型名称
	public float Price;                     //原价
	public float SalePrice;                 //促销后价格
	public float SalePercent;               //百分比
	/// <summary>
	/// 1 means stacking, 2 means none.
	/// </summary>
	public int GoodTag;                  //打包符号1表示累加，2表示没有
}
