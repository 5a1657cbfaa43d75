/*
 * One group's result: teamScore, an int winState and per-player stats in a list created empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.pvp
{
    [ProtoContract]
    public class WCBattleFinishGroupInfo : Extensible
    {
        [ProtoMember(1)] public int teamScore;
        [ProtoMember(2)] public int winState;
        [ProtoMember(3)] public List<WCBattleFinishPlayerInfo> playerInfos = new List<WCBattleFinishPlayerInfo>();
    }
}
