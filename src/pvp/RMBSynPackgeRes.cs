/*
 * A protobuf-net message with an integer status and one nested PackgeInfo, which stays null if not
 * sent.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class RMBSynPackgeRes
    {
        [ProtoMember(1)]
        public int status;
        [ProtoMember(2)]
        public PackgeInfo packge_info;
    }
}
