/*
 * Reply to that answer, carrying only an ErrorCode state.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class UnionFeedbackAddResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
    }
}
