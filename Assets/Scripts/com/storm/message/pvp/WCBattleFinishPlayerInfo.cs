/*
 * Per-player battle stats as ints, keyed by playerId: kills, deaths, assists, best multi-kill,
 * score, damage, damage taken and two ranks.
 */
using ProtoBuf;

namespace com.storm.message.pvp
{
    [ProtoContract]
    public class WCBattleFinishPlayerInfo : Extensible
    {
        [ProtoMember(1)] public string playerId;
        [ProtoMember(2)] public int killNum;
        [ProtoMember(3)] public int deathNum;
        [ProtoMember(4)] public int assistNum;
        [ProtoMember(5)] public int maxMultiKill;
        [ProtoMember(6)] public int score;
        [ProtoMember(7)] public int damage;
        [ProtoMember(8)] public int bearDamage;
        /// <summary>
        /// Tags, not source order, match fields on the wire.
        /// </summary>
        [ProtoMember(9)] public int bearDamageRank;
        [ProtoMember(10)] public int damageRank;
    }
}
