/*
 * Reply to a union mail post, carrying only an ErrorCode state.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class UnionPublishMailResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
    }
}
