/*
 * Head change reply, carrying only an ErrorCode state.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class ModifyHeadResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
    }
}
