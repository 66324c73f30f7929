// One good of the honor shop (honorshop table) and how many of it the player has bought.
public class HonorGoods
{
    public int GoodsID;
    public int GoodsType;
    public string Name;
    public uint CurBuyNumber;
}
