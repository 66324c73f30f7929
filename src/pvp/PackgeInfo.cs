/*
 * A protobuf-net message of four unsigned integers describing one package, nested in the buy, sync
 * and query messages.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class PackgeInfo
    {
        [ProtoMember(1)]
        public uint packge_ID;
        [ProtoMember(2)]
        public uint packge_num;
        [ProtoMember(3)]
        public uint cur_buy_num;
        [ProtoMember(4)]
        public uint money_type;
    }
}
