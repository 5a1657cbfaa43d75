/*
 * Mode change reply: an ErrorCode state and the warModeId it reports.
 */
using ProtoBuf;

namespace com.storm.message.pvp
{
    [ProtoContract]
    public class BattleChangeModeResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
        [ProtoMember(2)] public string warModeId;
    }
}
