/*
 * Asks for one player's details: cmd defaults to 31011 and playerId picks the player.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class PlayerDetailsRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31011;
        [ProtoMember(2)] public string playerId;
    }
}
