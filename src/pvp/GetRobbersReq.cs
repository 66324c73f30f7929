/*
 * A protobuf-net message that holds only a uid, under tag 1.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class GetRobbersReq
    {
        [ProtoMember(1)]
        public int uid;
    }
}
