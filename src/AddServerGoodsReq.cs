using System.Collections.Generic;
using ProtoBuf;

// Goods (a cd-key's reward) the server adds to the player.
[ProtoContract]
public class AddServerGoodsReq
{
    [ProtoMember(1)]
    public List<GoodsInfo> add_goods_list = new List<GoodsInfo>();
}
