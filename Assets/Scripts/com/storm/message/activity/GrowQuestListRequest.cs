/*
 * Request message whose field 1 defaults to a command code cast from an integer literal.
 */
using ProtoBuf;

namespace com.storm.message.activity
{
    [ProtoContract]
    public class GrowQuestListRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30055;
    }
}
