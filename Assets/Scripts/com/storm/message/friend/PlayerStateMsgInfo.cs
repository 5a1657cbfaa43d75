/*
 * State record keyed by playerId: FriendState, a long time, isDoNotDisturb, roomId and roomNum;
 * UpdatePlayerStateResponse returns a list of these.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class PlayerStateMsgInfo : Extensible
    {
        [ProtoMember(1)] public string playerId;
        [ProtoMember(2)] public FriendState state;
        [ProtoMember(3)] public long time;
        [ProtoMember(4)] public bool isDoNotDisturb;
        [ProtoMember(5)] public string roomId;
        [ProtoMember(6)] public int roomNum;
    }
}
