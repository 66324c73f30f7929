/*
 * A protobuf-net message of one string and six integers under tags 1 to 7, nested in the
 * player-state, robbers and statistics messages; a name that was not sent stays null.
 */
using ProtoBuf;

namespace pvp
{
    // A player as the server knows them.
    [ProtoContract]
    public class UserInfo
    {
        [ProtoMember(1)]
        public string name;
        [ProtoMember(2)]
        public int honor;
        [ProtoMember(3)]
        public int score;
        [ProtoMember(4)]
        public int attack;
        [ProtoMember(5)]
        public int defend;
        [ProtoMember(6)]
        public int power;
        [ProtoMember(7)]
        public int rank;
    }
}
