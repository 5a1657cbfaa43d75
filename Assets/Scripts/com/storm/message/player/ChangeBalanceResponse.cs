using System.Collections.Generic;
using ProtoBuf;

namespace com.storm.message.player
{
    /// <summary>
    /// Server push after the player's balance changed: the new amounts and the rewards gained ("kind#id#count").
    /// </summary>
    [ProtoContract]
    public class ChangeBalanceResponse : Extensible
    {
        /// <summary>
        /// gold and diamond are totals after the change, so assign them rather than add.
        /// </summary>
        [ProtoMember(1)] public int gold;
        [ProtoMember(2)] public int diamond;
        [ProtoMember(3)] public List<string> rewards = new List<string>();
    }
}
