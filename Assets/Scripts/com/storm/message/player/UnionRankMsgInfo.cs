/*
 * Union ranking record; tags 1–8 match UnionMsgInfo in name and type, so bytes written from either
 * decode as the other.
 */
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class UnionRankMsgInfo : Extensible
    {
        [ProtoMember(1)] public string unionId;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string leaderId;
        [ProtoMember(4)] public string desc;
        [ProtoMember(5)] public string headId;
        [ProtoMember(6)] public int totalCup;
        [ProtoMember(7)] public int memberNum;
        [ProtoMember(8)] public int onlineNum;
    }
}
