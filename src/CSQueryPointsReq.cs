/*
 * A protobuf request carrying a machine code and an integer type.
 */
using ProtoBuf;

[ProtoContract]
public class CSQueryPointsReq
{
    [ProtoMember(1)]
    public string machine_code;
    [ProtoMember(2)]
    public int type;
}
