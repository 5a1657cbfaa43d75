using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class RankListResponse : Extensible
    {
        [ProtoMember(1)] public RankType type;
        [ProtoMember(2)] public int rank;
        [ProtoMember(3)] public List<PlayerRankMsgInfo> rankInfoList = new List<PlayerRankMsgInfo>();
        [ProtoMember(4)] public UnionRankMsgInfo myUnionInfo;
        [ProtoMember(5)] public List<UnionRankMsgInfo> unionInfoList = new List<UnionRankMsgInfo>();
    }
}
