/*
 * Ranking payload: an int rank, a player list, the own union entry and a union list; the lists
 * start empty and myUnionInfo stays null unless sent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class RankListInfo : Extensible
    {
        [ProtoMember(1)] public int rank;
        [ProtoMember(2)] public List<PlayerRankMsgInfo> rankInfoList = new List<PlayerRankMsgInfo>();
        [ProtoMember(3)] public UnionRankMsgInfo myUnionInfo;
        [ProtoMember(4)] public List<UnionRankMsgInfo> unionInfoList = new List<UnionRankMsgInfo>();
    }
}
