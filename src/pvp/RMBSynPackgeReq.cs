using ProtoBuf;

namespace pvp
{
    // A purchase saved locally and not yet reported to the server.
    [ProtoContract]
    public class RMBSynPackgeReq
    {
        [ProtoMember(1)]
        public PackgeInfo packge_info;
    }
}
