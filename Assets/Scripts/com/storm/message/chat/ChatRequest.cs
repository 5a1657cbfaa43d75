/*
 * Chat send request; field 1 defaults to a command cast from an integer literal, followed by the
 * channel and text.
 */
using ProtoBuf;

namespace com.storm.message.chat
{
    [ProtoContract]
    public class ChatRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)33001;
        [ProtoMember(2)] public ChatType type;
        [ProtoMember(3)] public string content;
    }
}
