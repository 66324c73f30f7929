/*
 * A protobuf-net message holding a single nested PackgeInfo under tag 1.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class GameCurrencyBuyPackgeReq
    {
        [ProtoMember(1)]
        public PackgeInfo packge_info;
    }
}
