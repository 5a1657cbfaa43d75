/*
 * Reply carrying an ErrorCode state and one PlayerFriendMsgInfo record in field 2.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class AddFriendResponse : Extensible
    {
        [ProtoMember(1)] public ErrorCode state;
        [ProtoMember(2)] public PlayerFriendMsgInfo friendInfo;
    }
}
