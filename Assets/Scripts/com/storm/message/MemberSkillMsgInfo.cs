/*
 * Protobuf-net message pairing a skill group id with its level.
 */
using ProtoBuf;

namespace com.storm.message
{
    [ProtoContract]
    public class MemberSkillMsgInfo : Extensible
    {
        [ProtoMember(1)] public string groupId;
        [ProtoMember(2)] public int level;
    }
}
