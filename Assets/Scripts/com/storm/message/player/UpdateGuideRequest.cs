/*
 * Guide progress request: cmd defaults to 30101 and nextGuideId carries the next step.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class UpdateGuideRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30101;
        [ProtoMember(2)] public int nextGuideId;
    }
}
