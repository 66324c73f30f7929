/*
 * A protobuf-net message with a status and a UserInfo list that is empty rather than null when
 * none arrive.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class GetRobbersRes
    {
        [ProtoMember(1)]
        public int status;
        [ProtoMember(2)]
        public List<UserInfo> robbers = new List<UserInfo>();
    }
}
