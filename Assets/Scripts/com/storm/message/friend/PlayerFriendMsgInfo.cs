/*
 * Friend entry used by AddFriendResponse and LoginResponse; tags 1–4 match PlayerRankMsgInfo, and
 * stateInfo nests a PlayerStateMsgInfo.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class PlayerFriendMsgInfo : Extensible
    {
        [ProtoMember(1)] public string playerId;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string head;
        [ProtoMember(4)] public int cup;
        [ProtoMember(5)] public PlayerStateMsgInfo stateInfo;
    }
}
