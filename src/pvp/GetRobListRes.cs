/*
 * A protobuf-net message with a status and a RobInfo list that is empty rather than null when none
 * arrive.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class GetRobListRes
    {
        [ProtoMember(1)]
        public int status;
        [ProtoMember(2)]
        public List<RobInfo> roblist = new List<RobInfo>();
    }
}
