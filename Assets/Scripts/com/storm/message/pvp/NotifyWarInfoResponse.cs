/*
 * Notice with two BattleGroupMessage groups, an ip and port, warModeId, and roomId and pvpRoomId,
 * the same two ids WCBattleFinishRequest carries.
 */
using ProtoBuf;

namespace com.storm.message.pvp
{
    [ProtoContract]
    public class NotifyWarInfoResponse : Extensible
    {
        [ProtoMember(1)] public BattleGroupMessage groupInfos1;
        [ProtoMember(2)] public BattleGroupMessage groupInfos2;
        [ProtoMember(3)] public string ip;
        [ProtoMember(4)] public int port;
        [ProtoMember(5)] public string warModeId;
        [ProtoMember(6)] public string roomId;
        [ProtoMember(7)] public string pvpRoomId;
    }
}
