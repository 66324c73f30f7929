/*
 * A protobuf message carrying one good's type, id and count.
 */
using ProtoBuf;

[ProtoContract]
public class GoodsInfo
{
    [ProtoMember(1)]
    public int type;
    [ProtoMember(2)]
    public int id;
    [ProtoMember(3)]
    public int num;
}
