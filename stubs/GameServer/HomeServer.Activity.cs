// Stand-in of the game's server (not part of the game).
using System;
using com.storm.message;
using com.storm.message.activity;

namespace GameServer
{
    public partial class HomeServer
    {
        /// <summary>
        /// What a bought month card gives each day.
        /// </summary>
        private const string MONTH_CARD_DAILY_REWARD = "currency#diamond#100";

        private void RegisterActivity()
        {
            On<ReceiveRechargeRequest>(OnReceiveRecharge);
        }

        /// <summary>
        /// The daily reward of a bought month card, once a day. A card is bought only through a paid order, which
        /// this stand-in never receives: only players seeded with a card can claim.
        /// </summary>
        private void OnReceiveRecharge(Session session, ReceiveRechargeRequest request)
        {
            PlayerData player = session.player;
            string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
            var response = new ReceiveRechargeResponse { dataId = request.dataId };
            if (!player.monthCards.TryGetValue(request.dataId ?? "", out string lastDay)) response.state = ErrorCode.MONTH_CARD_NOT_BOUGHT;
            else if (lastDay == today) response.state = ErrorCode.MONTH_CARD_RECEIVED_TODAY;
            else
            {
                player.monthCards[request.dataId] = today;
                GiveReward(player, MONTH_CARD_DAILY_REWARD);
            }
            Log(player.roleName + " month card " + request.dataId + ": " + response.state);
            session.Send(30087, response);
        }

        /// <summary>
        /// Adds a reward "kind#id#count" to the player (gold and diamond are currencies).
        /// </summary>
        private static void GiveReward(PlayerData player, string reward)
        {
            string[] parts = reward.Split('#');
            int count = int.Parse(parts[2]);
            if (parts[1] == "gold") player.gold += count;
            else if (parts[1] == "diamond") player.diamond += count;
        }
    }
}
