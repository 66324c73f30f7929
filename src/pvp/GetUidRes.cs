/*
 * A protobuf-net message with an integer status and a uid, under tags 1 and 2.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class GetUidRes
    {
        [ProtoMember(1)]
        public int status;
        [ProtoMember(2)]
        public int uid;
    }
}
