/*
 * A protobuf-net message with a status, an integer state and a nested QQActiveInfo, which stays
 * null if not sent.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class QueryQQActiveRes
    {
        [ProtoMember(1)]
        public int status;
        [ProtoMember(2)]
        public int state;
        [ProtoMember(3)]
        public QQActiveInfo activeinfo;
    }
}
