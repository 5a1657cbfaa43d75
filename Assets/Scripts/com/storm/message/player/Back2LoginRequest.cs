/*
 * Request whose only field is cmd, defaulting to 30001.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class Back2LoginRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30001;
    }
}
