/*
 * Kick reply carrying only an ErrorCode state.
 */
using ProtoBuf;

namespace com.storm.message.pvp
{
    [ProtoContract]
    public class LeaderKickPlayerResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
    }
}
