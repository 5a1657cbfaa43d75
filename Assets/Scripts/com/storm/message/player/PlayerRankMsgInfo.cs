/*
 * Ranked player record; tags 1–4 match the first four of PlayerFriendMsgInfo in name and type.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class PlayerRankMsgInfo : Extensible
    {
        [ProtoMember(1)] public string playerId;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string head;
        [ProtoMember(4)] public int cup;
    }
}
