using ProtoBuf;

namespace pvp
{
    // active_type 1 is the collection activity, 2 the turntable.
    [ProtoContract]
    public class GetActiveInfoReq
    {
        [ProtoMember(1)]
        public int active_type;
    }
}
