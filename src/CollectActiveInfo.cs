/*
 * A protobuf message whose only field is an integer state.
 */
using ProtoBuf;

[ProtoContract]
public class CollectActiveInfo
{
    [ProtoMember(1)]
    public int state;
}
