/*
 * Union settings record with the same fields as CreateUnionRequest tags 2–6, numbered 1–5 here
 * because there is no cmd.
 */
using ProtoBuf;

namespace com.storm.message.friend
{
    [ProtoContract]
    public class UnionDetailMsgInfo : Extensible
    {
        [ProtoMember(1)] public string name;
        [ProtoMember(2)] public string desc;
        [ProtoMember(3)] public string headId;
        [ProtoMember(4)] public UnionAddType addType;
        [ProtoMember(5)] public int limitCup;
    }
}
