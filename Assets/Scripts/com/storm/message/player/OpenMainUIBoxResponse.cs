/*
 * Reply to OpenMainUIBoxRequest, carrying only an ErrorCode state.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class OpenMainUIBoxResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
    }
}
