/*
 * A protobuf-net message with a status and a PackgeInfo list that is empty rather than null when
 * none arrive.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class QueryPackgeBuyNumRes
    {
        [ProtoMember(1)]
        public int status;
        [ProtoMember(2)]
        public List<PackgeInfo> packge_list = new List<PackgeInfo>();
    }
}
