/*
 * A protobuf-net message with an integer status, a nested PackgeInfo and an integer
 * remained_money, under tags 1 to 3.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class GameCurrencyBuyPackgeRes
    {
        [ProtoMember(1)]
        public int status;
        [ProtoMember(2)]
        public PackgeInfo goods_info;
        [ProtoMember(3)]
        public int remained_money;
    }
}
