using ProtoBuf;

namespace pvp
{
    // A weapon type's damage in a versus battle.
    [ProtoContract]
    public class GunInfo
    {
        [ProtoMember(1)]
        public int type;
        [ProtoMember(2)]
        public float damage;
    }
}
