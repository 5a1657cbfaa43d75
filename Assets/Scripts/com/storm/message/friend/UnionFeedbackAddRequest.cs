/*
 * Answers a union system message: cmd defaults to 31037, sysMsgId picks the message and agree
 * gives the answer.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class UnionFeedbackAddRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31037;
        [ProtoMember(2)] public string sysMsgId;
        [ProtoMember(3)] public bool agree;
    }
}
