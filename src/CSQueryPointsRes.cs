/*
 * A protobuf reply with an integer status and a Points count.
 */
using ProtoBuf;

[ProtoContract]
public class CSQueryPointsRes
{
    [ProtoMember(1)]
    public int status;
    [ProtoMember(2)]
    public int Points;
}
