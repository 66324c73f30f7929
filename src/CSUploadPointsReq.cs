/*
 * A protobuf request sending a machine code, type, phone number and Points value.
 */
using ProtoBuf;

[ProtoContract]
public class CSUploadPointsReq
{
    [ProtoMember(1)]
    public string machine_code;
    [ProtoMember(2)]
    public int type;
    [ProtoMember(3)]
    public string phone_num;
    [ProtoMember(4)]
    public int Points;
}
