/*
 * A protobuf message with a single long, cur_timestamp, at tag 1.
 */
using ProtoBuf;

[ProtoContract]
public class QQActiveInfo
{
    [ProtoMember(1)]
    public long cur_timestamp;
}
