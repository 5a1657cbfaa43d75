/*
 * Mail list request; cmd, defaulting to 32001, is its only field.
 */
using ProtoBuf;

namespace com.storm.message.mail
{
    [ProtoContract]
    public class MailListRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)32001;
    }
}
