/*
 * A protobuf-net message with one field: an integer status under tag 1.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class AddServerGoodsRes
    {
        [ProtoMember(1)]
        public int status;
    }
}
