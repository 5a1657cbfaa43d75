/*
 * One hero's record, listed in LoginResponse.heroes: id, level, exp, cup and talentList;
 * ModifyHeroTalentRequest sends the same list shape for a hero.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.player
{
    [ProtoContract]
    public class HeroMsgData : Extensible
    {
        [ProtoMember(1)] public string heroId;
        [ProtoMember(2)] public int level;
        [ProtoMember(3)] public int exp;
        [ProtoMember(4)] public int cup;
        [ProtoMember(5)] public List<string> talentList = new List<string>();
    }
}
