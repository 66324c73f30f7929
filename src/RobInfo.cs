using ProtoBuf;

// An item taken in a robbery.
[ProtoContract]
public class RobInfo
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public int num;
}
