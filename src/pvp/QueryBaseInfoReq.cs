/*
 * A protobuf-net message with no fields, so it encodes to zero bytes.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class QueryBaseInfoReq
    {
    }
}
