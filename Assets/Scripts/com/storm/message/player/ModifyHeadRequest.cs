/*
 * Head change request: cmd defaults to 30005 and headId picks the head.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class ModifyHeadRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30005;
        [ProtoMember(2)] public string headId;
    }
}
