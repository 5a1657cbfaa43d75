/*
 * Friend-add request: cmd defaults to command 31003, playerId names the target player, and type is
 * an AddFriedType.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class AddFriendRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31003;
        [ProtoMember(2)] public string playerId;
        [ProtoMember(3)] public AddFriedType type;
    }
}
