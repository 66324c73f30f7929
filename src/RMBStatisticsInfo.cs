/*
 * Protobuf payment statistics: an id, the pay platform type, and a total and current money amount.
 */
using ProtoBuf;

[ProtoContract]
public class RMBStatisticsInfo
{
    [ProtoMember(1)]
    public string etatistics_uid;
    [ProtoMember(2)]
    public string pay_platform_type;
    [ProtoMember(3)]
    public uint total_money;
    [ProtoMember(4)]
    public uint cur_money;
}
