/*
 * Ranking request: cmd defaults to 30063; type reads 0, which is no named RankType, unless it is
 * set.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class RankListRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30063;
        [ProtoMember(2)] public RankType type;
    }
}
