// Stand-in of the game's server (not part of the game).
using System.Collections.Generic;
using com.storm.message;
using com.storm.message.activity;
using com.storm.message.player;

namespace GameServer
{
    public partial class HomeServer
    {
        /// <summary>
        /// What the task "play a match" gives.
        /// </summary>
        private const string MATCH_QUEST_REWARD = "currency#gold#100";

        private void RegisterQuest()
        {
            On<ComplicatedConditionInfoRequest>(OnComplicatedConditionInfo);
            On<GrowQuestListRequest>((session, request) => session.Send(30056, new GrowQuestListResponse { state = (int)MatchQuestState(session.player) }));
            On<ReceiveGrowQuestRequest>(OnReceiveGrowQuest);
        }

        /// <summary>
        /// The task "play a match": done once a match is recorded for the player, then claimed once.
        /// </summary>
        private static RECEIVE_STATE MatchQuestState(PlayerData player)
        {
            return player.questReceived ? RECEIVE_STATE.HAS_RECEIVED : player.warCount > 0 ? RECEIVE_STATE.RECEIVE : RECEIVE_STATE.NOT_RECEIVE;
        }

        private void OnReceiveGrowQuest(Session session, ReceiveGrowQuestRequest request)
        {
            PlayerData player = session.player;
            RECEIVE_STATE state = MatchQuestState(player);
            var response = new ReceiveGrowQuestResponse
            {
                state = state == RECEIVE_STATE.RECEIVE ? ErrorCode.OK : state == RECEIVE_STATE.HAS_RECEIVED ? ErrorCode.REWARD_RECEIVED : ErrorCode.QUEST_NOT_DONE,
            };
            Log(player.roleName + " (" + player.warCount + " matches) task: " + response.state);
            if (response.state == ErrorCode.OK)
            {
                player.questReceived = true;
                GiveReward(session, MATCH_QUEST_REWARD);
            }
            session.Send(30058, response);
        }

        /// <summary>
        /// Adds a match's quest progress (condition id -> value) to the player's; no reply.
        /// </summary>
        private void OnComplicatedConditionInfo(Session session, ComplicatedConditionInfoRequest request)
        {
            foreach (ConditionMsgInfo info in request.infos)
            {
                session.player.conditions.TryGetValue(info.conditionId, out int value);
                session.player.conditions[info.conditionId] = value + info.value;
                Log("quest " + session.player.playerId + " " + info.conditionId + " +" + info.value);
            }
        }

        /// <summary>
        /// The quest progress stored for the player with this account (a copy).
        /// </summary>
        public Dictionary<int, int> GetConditions(string account)
        {
            lock (__handlers) return new Dictionary<int, int>(__players[account].conditions);
        }
    }
}
