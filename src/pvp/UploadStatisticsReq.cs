using ProtoBuf;

namespace pvp
{
    // The player's state, uploaded after a uid is issued.
    [ProtoContract]
    public class UploadStatisticsReq
    {
        [ProtoMember(1)]
        public UserInfo player;
    }
}
