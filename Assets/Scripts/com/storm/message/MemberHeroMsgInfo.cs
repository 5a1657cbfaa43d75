/*
 * Protobuf-net message for a member's hero, with its fields tied to fixed wire tags 1 to 5; the
 * talent list starts empty, not null, on a newly constructed object.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message
{
    [ProtoContract]
    public class MemberHeroMsgInfo : Extensible
    {
        [ProtoMember(1)] public string heroId;
        [ProtoMember(2)] public string skin;
        [ProtoMember(3)] public int level;
        [ProtoMember(4)] public List<string> talentList = new List<string>();
        [ProtoMember(5)] public int cup;
    }
}
