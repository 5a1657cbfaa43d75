/*
 * Delete-friend request; cmd defaults to 31007 and playerId names the friend to remove.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class DeleteFriendRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)31007;
        [ProtoMember(2)] public string playerId;
    }
}
