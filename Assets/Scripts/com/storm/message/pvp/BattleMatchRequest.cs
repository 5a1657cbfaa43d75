/*
 * Match request: cmd defaults to 36001 and warModeId picks the mode.
 */
using ProtoBuf;

namespace com.storm.message.pvp
{
    [ProtoContract]
    public class BattleMatchRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)36001;
        [ProtoMember(2)] public string warModeId;
    }
}
