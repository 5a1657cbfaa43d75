/*
 * Talent change request: cmd defaults to 30043, heroId picks the hero, and talentList, created
 * empty, carries the talent strings.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class ModifyHeroTalentRequest : Extensible
    {
        [ProtoMember(1)] public ProtobufMessageCommand cmd = (ProtobufMessageCommand)30043;
        [ProtoMember(2)] public string heroId;
        [ProtoMember(3)] public List<string> talentList = new List<string>();
    }
}
