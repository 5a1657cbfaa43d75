// Stand-in of the game's server (not part of the game).
using System;
using System.Linq;
using com.storm.message;
using com.storm.message.general;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class HomeServer
    {
        private void RegisterLogin()
        {
            On<LoginRequest>(OnLogin);
        }

        /// <summary>
        /// Logs the account in (an unknown account gets a new player made from the first stored one) and replies
        /// with its player data.
        /// </summary>
        private void OnLogin(Session session, LoginRequest request)
        {
            string account = request.account ?? "";
            if (!__players.TryGetValue(account, out PlayerData player))
            {
                player = JsonConvert.DeserializeObject<PlayerData>(JsonConvert.SerializeObject(__players.Values.First()));
                player.account = player.roleName = account;
                player.playerId = (__players.Values.Max(p => long.Parse(p.playerId)) + 1).ToString();
                player.userId = "u" + player.playerId;
                player.guideId = 1;
                player.inviteCode = "IV" + player.playerId;
                player.myWayReceived.Clear();
                player.monthCards.Clear();
                player.friends.Clear();
                player.unionId = null;
                player.untionTitle = 0;
                player.questReceived = player.rareKeyReceived = false;
                player.warCount = player.winCount = 0;
                player.lastWarResult = null;
                player.conditions.Clear();
                __players[account] = player;
            }
            session.player = player;
            Log("login uid " + account + " -> player " + player.playerId + " " + player.roleName);
            session.Send((int)G2C_PROTO.LOGIN_RESPONSE, new LoginResponse
            {
                state = ErrorCode.OK, playerId = player.playerId, userId = player.userId, roleName = player.roleName,
                level = player.level, exp = player.exp, heroId = player.heroId, cup = player.cup, head = player.head,
                headList = player.headList, unionId = player.unionId, unionTitle = player.untionTitle,
                mailNum = Mailbox(player).Count(m => !m.isRead),
                gold = player.gold, diamond = player.diamond, guideId = player.guideId,
                heroes = player.heroes, inviteCode = player.inviteCode, intimacyInvite = player.intimacyInvite, myWayList = MyWayList(player), unionMaxNum = UNION_MAX_NUM,
                serverTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                isDoNotDisturb = player.isDoNotDisturb, roomInfo = RoomFor(player),
                friendInfos = player.friends.Select(FindPlayer).Where(p => p != null).Select(FriendMsgOf).ToList(),
            });
            SendUnionSysMsgs(session);
        }
    }
}
