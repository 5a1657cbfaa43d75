/*
 * Mode change for a room: cmd defaults to 36003, with roomId and the new warModeId.
 */
using ProtoBuf;

namespace com.storm.message.pvp
{
    [ProtoContract]
    public class BattleChangeModeRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)36003;
        [ProtoMember(2)] public string roomId;
        [ProtoMember(3)] public string warModeId;
    }
}
