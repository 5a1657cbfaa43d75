// Stand-in of the game's server (not part of the game).
using System.Collections.Generic;
using System.Linq;
using com.storm.message;
using com.storm.message.player;
using com.storm.message.pvp;
using Table;

namespace GameServer
{
    public partial class HomeServer
    {
        /// <summary>
        /// The war server the matches run on (started with the home server).
        /// </summary>
        public readonly WarServer warServer = new WarServer();

        /// <summary>
        /// Robots matched so far: the next robot plays the next hero and skill items of the tables.
        /// </summary>
        private int __robots;

        /// <summary>
        /// The stored player of an account.
        /// </summary>
        public PlayerData GetPlayer(string account)
        {
            lock (__handlers) return __players[account];
        }

        private void RegisterMatch()
        {
            On<BattleMatchRequest>(OnMatch);
            warServer.resultHandler = OnWarResult;
        }

        /// <summary>
        /// A match of the mode asked (the boss mode when none, as the guide's teaching match): the player and two robots
        /// against three robots, in a new room of the war server. The player brings his own skill items; the robots take
        /// in turn every hero of RoleTable and every skill item (group and level) of SkillTable.
        /// </summary>
        private void OnMatch(Session session, BattleMatchRequest request)
        {
            PlayerData player = session.player;
            string warModeId = string.IsNullOrEmpty(request.warModeId) ? "1" : request.warModeId;
            var msg = new NotifyWarInfoResponse { groupInfos1 = new BattleGroupMessage(), groupInfos2 = new BattleGroupMessage(), warModeId = warModeId };
            MemberMsgInfo self = Member(player.playerId, player.roleName, player.head, player.level, player.heroId, player.cup, false, player.skills);
            HeroMsgData hero = player.heroes.FirstOrDefault(h => h.heroId == player.heroId);
            if (hero != null) self.heroInfo.talentList.AddRange(hero.talentList);
            msg.groupInfos1.memberInfos.Add(self);
            List<RoleTable.Config> heroes = GameTableManager.instance.GetTable<RoleTable>().configs.Where(c => c.type == 0).ToList();
            List<SkillTable.Config> items = GameTableManager.instance.GetTable<SkillTable>().configs
                .Where(c => c.lType == (int)War.SkillBag.SkillNode.Type.FIRESKILL).OrderBy(c => c.level).ToList();     // groups in turn, each a level
            for (int i = 1; i < 6; i++, __robots++)
            {
                var skills = new[] { items[2 * __robots % items.Count], items[(2 * __robots + 1) % items.Count] }
                    .Select(c => new MemberSkillMsgInfo { groupId = c.groupId.ToString(), level = c.level });
                (i < 3 ? msg.groupInfos1 : msg.groupInfos2).memberInfos.Add(Member("robot" + i, "Robot" + i, "1", player.level, heroes[__robots % heroes.Count].id.ToString(), 0, true, skills));
            }
            warServer.CreateRoom(msg);
            Log("match " + player.roleName + " in mode " + warModeId + ": " + msg.roomId + " on war port " + msg.port);
            session.Send((int)G2C_PROTO.NOTIFY_WAR_INFO_RESPONSE, msg);
        }

        /// <summary>
        /// A room member with the hero (and skin) heroId and these skill items.
        /// </summary>
        public static MemberMsgInfo Member(string playerId, string name, string head, int level, string heroId, int cup, bool robot, IEnumerable<MemberSkillMsgInfo> skills)
        {
            var member = new MemberMsgInfo
            {
                playerId = playerId, name = name, head = head, photoFrame = "", level = level, robot = robot,
                heroInfo = new MemberHeroMsgInfo { heroId = heroId, skin = heroId, level = 1, cup = cup },
            };
            member.skillInfos.AddRange(skills);
            return member;
        }

        /// <summary>
        /// Records a war result on its player: one more match, a win when the player's group won.
        /// </summary>
        private void OnWarResult(string playerId, WCBattleFinishRequest result)
        {
            lock (__handlers)
            {
                PlayerData player = FindPlayer(playerId);
                if (player == null) return;
                WCBattleFinishGroupInfo group = result.groupInfo1.playerInfos.Any(p => p.playerId == playerId) ? result.groupInfo1 : result.groupInfo2;
                player.warCount++;
                if (group.winState == (int)PBMessage.BATTLE_RES.WIN) player.winCount++;
                player.lastWarResult = result;
            }
        }
    }
}
