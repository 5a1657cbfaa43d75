/*
 * Request whose only field is cmd, defaulting to 30061.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class OpenMainUIBoxRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30061;
    }
}
