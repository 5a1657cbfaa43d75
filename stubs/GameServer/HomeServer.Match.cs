// Stand-in of the game's server (not part of the game).
using System.Linq;
using com.storm.message;
using com.storm.message.player;
using com.storm.message.pvp;

namespace GameServer
{
    public partial class HomeServer
    {
        /// <summary>
        /// The war server the matches run on (started with the home server).
        /// </summary>
        public readonly WarServer warServer = new WarServer();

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
        /// against three robots, in a new room of the war server.
        /// </summary>
        private void OnMatch(Session session, BattleMatchRequest request)
        {
            PlayerData player = session.player;
            string warModeId = string.IsNullOrEmpty(request.warModeId) ? "1" : request.warModeId;
            var msg = new NotifyWarInfoResponse { groupInfos1 = new BattleGroupMessage(), groupInfos2 = new BattleGroupMessage(), warModeId = warModeId };
            MemberMsgInfo self = Member(player.playerId, player.roleName, player.head, player.level, player.heroId, player.cup, false);
            HeroMsgData hero = player.heroes.FirstOrDefault(h => h.heroId == player.heroId);
            if (hero != null) self.heroInfo.talentList.AddRange(hero.talentList);
            msg.groupInfos1.memberInfos.Add(self);
            for (int i = 1; i < 6; i++)
                (i < 3 ? msg.groupInfos1 : msg.groupInfos2).memberInfos.Add(Member("robot" + i, "Robot" + i, "1", player.level, (1001 + i % 4).ToString(), 0, true));
            warServer.CreateRoom(msg);
            Log("match " + player.roleName + " in mode " + warModeId + ": " + msg.roomId + " on war port " + msg.port);
            session.Send((int)G2C_PROTO.NOTIFY_WAR_INFO_RESPONSE, msg);
        }

        /// <summary>
        /// A room member with the hero (and skin) heroId and skill groups 101 and 102 (a robot: 103 and 105, bombs and traps).
        /// </summary>
        public static MemberMsgInfo Member(string playerId, string name, string head, int level, string heroId, int cup, bool robot)
        {
            var member = new MemberMsgInfo
            {
                playerId = playerId, name = name, head = head, photoFrame = "", level = level, robot = robot,
                heroInfo = new MemberHeroMsgInfo { heroId = heroId, skin = heroId, level = 1, cup = cup },
            };
            member.skillInfos.Add(new MemberSkillMsgInfo { groupId = robot ? "103" : "101", level = 1 });
            member.skillInfos.Add(new MemberSkillMsgInfo { groupId = robot ? "105" : "102", level = 1 });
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
