/*
 * A protobuf-net message with no fields, so its encoded form is empty.
 */
using ProtoBuf;

namespace pvp
{
    [ProtoContract]
    public class QueryFinancialReq
    {
    }
}
