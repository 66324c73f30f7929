/*
 * A protobuf-net message with a status, a CollectActiveInfo, a TurntableActiveInfo and
 * newest_active_id; a nested message that was not sent stays null.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class GetActiveInfoRes
    {
        [ProtoMember(1)]
        public int status;
        [ProtoMember(2)]
        public CollectActiveInfo collect_info;
        [ProtoMember(3)]
        public TurntableActiveInfo turntable_info;
        [ProtoMember(4)]
        public int newest_active_id;
    }
}
