/*
 * A protobuf-net message with an integer status and one nested BaseInfo, which stays null if not
 * sent.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class QueryBaseInfoRes
    {
        [ProtoMember(1)]
        public int status;
        [ProtoMember(2)]
        public BaseInfo base_info;
    }
}
