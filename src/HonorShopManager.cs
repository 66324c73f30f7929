/*
 * A singleton built once from the honorshop table: its constructor reads every row into a list.
 * Lookups cast the kind enum straight to a goods id, and server replies overwrite buy counts on
 * matching goods.
 */
using System.Collections.Generic;

// The honour shop's goods (honorshop table) with how many of each the player has bought, as the
// server reports it.
public class HonorShopManager
{
    private static HonorShopManager m_instance = new HonorShopManager();
    private List<HonorGoods> m_goods = new List<HonorGoods>();

    public static HonorShopManager Instance
    {
        get { return m_instance; }
    }

    private HonorShopManager()
    {
        CSVReader csv = honorshop.Instance();
        for (int i = 0; i < csv.num(); i++)
        {
            HonorGoods goods = new HonorGoods();
            goods.GoodsID = csv.getInt(i, "goods_ID");
            goods.GoodsType = csv.getInt(i, "type");
            goods.Name = csv.get(i, "name");
            m_goods.Add(goods);
        }
    }

    public HonorGoods GetDataByGoodsID(BuyManager.EN_KindType _kind)
    {
        // Returns null when no good has this id; if ids repeat, the first in table order is
        // returned.
        return m_goods.Find(g => g.GoodsID == (int)_kind);
    }

    public void SetGoodsBuyNum(pvp.QueryPackgeBuyNumRes _res)
    {
        foreach (pvp.PackgeInfo info in _res.packge_list)
        {
            HonorGoods goods = m_goods.Find(g => g.GoodsID == info.packge_ID);
            // Packages the table does not list are ignored, and goods missing from the reply keep
            // their old count.
            if (goods != null)
            {
                goods.CurBuyNumber = info.cur_buy_num;
            }
        }
    }
}
