/*
 * Battle result report: cmd defaults to 40040, with an int type and time, the roomId and pvpRoomId
 * fields NotifyWarInfoResponse also carries, and one WCBattleFinishGroupInfo per group, each null
 * unless set.
 */
using ProtoBuf;

namespace com.storm.message.pvp
{
    [ProtoContract]
    public class WCBattleFinishRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)40040;
        [ProtoMember(2)] public int type;
        [ProtoMember(3)] public string roomId;
        [ProtoMember(4)] public string pvpRoomId;
        [ProtoMember(5)] public int time;
        [ProtoMember(6)] public WCBattleFinishGroupInfo groupInfo1;
        [ProtoMember(7)] public WCBattleFinishGroupInfo groupInfo2;
    }
}
