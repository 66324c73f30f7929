using ProtoBuf;

namespace pvp
{
    // The player's base (manor).
    [ProtoContract]
    public class BaseInfo
    {
        [ProtoMember(1)]
        public int level;
    }
}
