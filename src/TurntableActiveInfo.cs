/*
 * A protobuf message holding the turntable activity's state and its active time span.
 */
using ProtoBuf;

// Times are Unix seconds.
[ProtoContract]
public class TurntableActiveInfo
{
    [ProtoMember(1)]
    public int state;
    [ProtoMember(2)]
    public long start_time_stamp;
    [ProtoMember(3)]
    public long end_time_stamp;
}
