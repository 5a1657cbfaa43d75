/*
 * Kick request: cmd defaults to 35003, roomId names the room and playerId names the player
 * removed.
 */
using ProtoBuf;

namespace com.storm.message.pvp
{
    [ProtoContract]
    public class LeaderKickPlayerRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)35003;
        [ProtoMember(2)] public string roomId;
        [ProtoMember(3)] public string playerId;
    }
}
