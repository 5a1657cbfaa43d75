/*
 * Request with no data besides its command field, which defaults to an integer literal cast to the
 * command enum.
 */
using ProtoBuf;

namespace com.storm.message.activity
{
    [ProtoContract]
    public class ReceiveGrowQuestRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30057;
    }
}
