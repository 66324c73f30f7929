/*
 * A protobuf-net message with status, financial_level, a GoodsInfo list (empty, not null, when
 * none arrive) and levelup_cost, under tags 1 to 4.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class QueryFinancialRes
    {
        [ProtoMember(1)]
        public int status;
        [ProtoMember(2)]
        public int financial_level;
        [ProtoMember(3)]
        public List<GoodsInfo> financial_info = new List<GoodsInfo>();
        [ProtoMember(4)]
        public int levelup_cost;
    }
}
