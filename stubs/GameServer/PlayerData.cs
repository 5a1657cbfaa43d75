// Stand-in of the game's server (not part of the game).
using System.Collections.Generic;
using com.storm.message.player;

namespace GameServer
{
    /// <summary>
    /// A player's stored data (players.json seeds them; the requests change them in memory).
    /// </summary>
    public class PlayerData
    {
        public string account;
        public string playerId;
        public string userId;
        public string roleName;
        public int level;
        public int exp;
        public string heroId;
        public int cup;
        public string head;
        public int gold;
        public int diamond;
        public List<string> headList = new List<string>();
        /// <summary>
        /// Claimed attachments other than gold and diamond: "kind#id" -> count.
        /// </summary>
        public Dictionary<string, int> bag = new Dictionary<string, int>();
        public string unionId;
        /// <summary>Title in the union: 1 member, 2 manager, 3 leader.</summary>
        public int untionTitle;
        /// <summary>Beginner guide progress (the last nextGuideId; 1 = START_WAR for a new player, 8 = complete).</summary>
        public int guideId;
        public List<HeroMsgData> heroes = new List<HeroMsgData>();
        /// <summary>Skill items the player brings into a match (group and level).</summary>
        public List<com.storm.message.MemberSkillMsgInfo> skills = new List<com.storm.message.MemberSkillMsgInfo>();
        public string inviteCode;
        public bool intimacyInvite;
        /// <summary>Honor-road (RankTable) rewards claimed, by id.</summary>
        public List<string> myWayReceived = new List<string>();
        /// <summary>Month cards bought: card id -> day of the last claim ("" = never).</summary>
        public Dictionary<string, string> monthCards = new Dictionary<string, string>();
        /// <summary>War quest progress received after matches: condition id -> value.</summary>
        public Dictionary<int, int> conditions = new Dictionary<int, int>();
        /// <summary>
        /// Matches played and won, and the last war result reported.
        /// </summary>
        public int warCount;
        public int winCount;
        public com.storm.message.pvp.WCBattleFinishRequest lastWarResult;
        /// <summary>
        /// The task "play a match" claimed; the main screen's box opened with the rare key.
        /// </summary>
        public bool questReceived;
        public bool rareKeyReceived;
        public List<string> friends = new List<string>();
        public bool isDoNotDisturb;
        /// <summary>Last time online (server time, ms).</summary>
        public long offlineTime;
    }
}
