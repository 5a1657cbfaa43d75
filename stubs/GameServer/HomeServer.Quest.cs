// Stand-in of the game's server (not part of the game).
using System.Collections.Generic;
using com.storm.message.player;

namespace GameServer
{
    public partial class HomeServer
    {
        private void RegisterQuest()
        {
            On<ComplicatedConditionInfoRequest>(OnComplicatedConditionInfo);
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
