using ProtoBuf;

namespace pvp
{
    // Asks the server for a new uid.
    [ProtoContract]
    public class GetUidReq
    {
    }
}
