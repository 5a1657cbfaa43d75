/*
 * Protobuf-net message for one member: identity and appearance fields, a robot flag, a nested
 * MemberHeroMsgInfo and a list of MemberSkillMsgInfo. The field numbers are the wire tags, so they
 * must stay stable for both sides to read each other.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message
{
    [ProtoContract]
    public class MemberMsgInfo : Extensible
    {
        [ProtoMember(1)] public string playerId;
        [ProtoMember(2)] public string name;
        [ProtoMember(3)] public string head;
        [ProtoMember(4)] public string photoFrame;
        [ProtoMember(5)] public int level;
        [ProtoMember(6)] public int uid;
        [ProtoMember(7)] public bool robot;
        [ProtoMember(8)] public int friendType;
        [ProtoMember(9)] public MemberHeroMsgInfo heroInfo;
        [ProtoMember(10)] public List<MemberSkillMsgInfo> skillInfos = new List<MemberSkillMsgInfo>();
    }
}
