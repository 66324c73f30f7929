using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    // The attacker's battle values in a versus battle.
    [ProtoContract]
    public class ClientInfo
    {
        [ProtoMember(1)]
        public List<GunInfo> guninfo = new List<GunInfo>();
        [ProtoMember(2)]
        public int health;
        [ProtoMember(3)]
        public int defend;
    }
}
