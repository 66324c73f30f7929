/*
 * Protobuf reply to a payment success report: a status and the package info.
 */
using ProtoBuf;

[ProtoContract]
public class RMBPaySuccessRes
{
    [ProtoMember(1)]
    public int status;
    [ProtoMember(2)]
    public pvp.PackgeInfo packge_info;
}
