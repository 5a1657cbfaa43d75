/*
 * Request with cmd defaulting to 30084 and a dataId string.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class ReceiveMyWayRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30084;
        [ProtoMember(2)] public string dataId;
    }
}
