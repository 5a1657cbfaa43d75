/*
 * Asks for one union's details: cmd defaults to 31027 and unionId picks the union.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class UnionDetailRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31027;
        [ProtoMember(2)] public string unionId;
    }
}
