/*
 * Ranking reply echoing a RankType with its RankListInfo, which is created non-null.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class RankListResponse : Extensible
    {
        [ProtoMember(1)] public RankType type;
        [ProtoMember(2)] public RankListInfo info = new RankListInfo();
    }
}
