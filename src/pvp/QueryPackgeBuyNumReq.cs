using ProtoBuf;

namespace pvp
{
    // packge_id 0 asks for every package.
    [ProtoContract]
    public class QueryPackgeBuyNumReq
    {
        [ProtoMember(1)]
        public uint packge_id;
    }
}
