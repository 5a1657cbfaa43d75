/*
 * Reply to ReceiveMyWayRequest, carrying only an ErrorCode state.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class ReceiveMyWayResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
    }
}
