/*
 * Protobuf request reporting a successful payment: the package bought and its payment statistics.
 */
using ProtoBuf;

[ProtoContract]
public class RMBPaySuccessReq
{
    [ProtoMember(1)]
    public pvp.PackgeInfo packge_info;
    [ProtoMember(2)]
    public RMBStatisticsInfo statistics_info;
}
