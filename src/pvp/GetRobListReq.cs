/*
 * A protobuf-net message of three integers, uid, attack and defend, under tags 1 to 3.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class GetRobListReq
    {
        [ProtoMember(1)]
        public int uid;
        [ProtoMember(2)]
        public int attack;
        [ProtoMember(3)]
        public int defend;
    }
}
