// Stand-in of the game's server (not part of the game).
using System.Collections.Generic;
using System.Linq;
using com.storm.message;
using com.storm.message.friend;
using com.storm.message.player;
using Table;

namespace GameServer
{
    public partial class HomeServer
    {
        /// <summary>
        /// How many members a union can have.
        /// </summary>
        private const int UNION_MAX_NUM = 30;

        private void RegisterRank()
        {
            On<RankListRequest>(OnRankList);
            On<ReceiveMyWayRequest>(OnReceiveMyWay);
        }

        /// <summary>
        /// The player's honor road: one entry per RankTable row, claimed / claimable by cups / not yet.
        /// </summary>
        private static List<MyWayMsgInfo> MyWayList(PlayerData player)
        {
            return GameTableManager.instance.GetTable<RankTable>().configs.Select(c => new MyWayMsgInfo
            {
                id = c.id.ToString(),
                state = (int)(player.myWayReceived.Contains(c.id.ToString()) ? RECEIVE_STATE.HAS_RECEIVED
                    : player.cup >= c.cupCount ? RECEIVE_STATE.RECEIVE : RECEIVE_STATE.NOT_RECEIVE),
            }).ToList();
        }

        /// <summary>
        /// The leaderboards with the asker's place (0 when not listed): players by cups, unions by their members' cups.
        /// </summary>
        private void OnRankList(Session session, RankListRequest request)
        {
            var response = new RankListResponse { type = request.type };
            if (request.type == RankType.CUP)
            {
                List<PlayerData> players = __players.Values.OrderByDescending(p => p.cup).Take(50).ToList();
                response.info.rankInfoList = players.Select(p => new PlayerRankMsgInfo { playerId = p.playerId, name = p.roleName, head = p.head, cup = p.cup }).ToList();
                response.info.rank = players.IndexOf(session.player) + 1;
            }
            else
            {
                List<UnionRankMsgInfo> unions = __unions.Select(u => UnionRank(u.Key, u.Value)).OrderByDescending(u => u.totalCup).ToList();
                response.info.unionInfoList = unions;
                response.info.myUnionInfo = unions.Find(u => u.unionId == session.player.unionId);
                response.info.rank = unions.IndexOf(response.info.myUnionInfo) + 1;
            }
            session.Send(30064, response);
        }

        /// <summary>
        /// A union's line on the leaderboard: its members' cups and how many of them are online.
        /// </summary>
        private UnionRankMsgInfo UnionRank(string unionId, UnionDetailMsgInfo union)
        {
            List<PlayerData> members = __players.Values.Where(p => p.unionId == unionId).ToList();
            return new UnionRankMsgInfo
            {
                unionId = unionId, name = union.name, desc = union.desc, headId = union.headId, memberNum = members.Count,
                leaderId = members.Where(p => p.untionTitle == 3).Select(p => p.playerId).FirstOrDefault(), totalCup = members.Sum(p => p.cup),
                onlineNum = members.Count(IsOnline),
            };
        }

        /// <summary>
        /// Gives an honor-road reward once, when the player has its cups.
        /// </summary>
        private void OnReceiveMyWay(Session session, ReceiveMyWayRequest request)
        {
            PlayerData player = session.player;
            RankTable table = GameTableManager.instance.GetTable<RankTable>();
            RankTable.Config config = table.configs[table.indexMap[int.Parse(request.dataId)]];
            var response = new ReceiveMyWayResponse();
            if (player.cup < config.cupCount) response.state = ErrorCode.CUP_NOT_ENOUGH;
            else if (player.myWayReceived.Contains(request.dataId)) response.state = ErrorCode.REWARD_RECEIVED;
            Log(player.roleName + " (" + player.cup + " cups) honor road " + request.dataId + ": " + response.state);
            session.Send(30085, response);
            if (response.state == ErrorCode.OK)
            {
                player.myWayReceived.Add(request.dataId);
                GiveReward(session, config.smallDanReward);
            }
        }
    }
}
