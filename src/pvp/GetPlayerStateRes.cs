/*
 * A protobuf-net message with an integer status and one nested UserInfo, which stays null if not
 * sent.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class GetPlayerStateRes
    {
        [ProtoMember(1)]
        public int status;
        [ProtoMember(2)]
        public UserInfo player;
    }
}
