/*
 * Union mail post: cmd defaults to 31044 and content holds the text.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class UnionPublishMailRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31044;
        [ProtoMember(2)] public string content;
    }
}
