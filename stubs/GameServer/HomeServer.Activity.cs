// Stand-in of the game's server (not part of the game).
using System;
using System.Collections.Generic;
using com.storm.message;
using com.storm.message.activity;
using com.storm.message.player;

namespace GameServer
{
    public partial class HomeServer
    {
        /// <summary>
        /// What a bought month card gives each day.
        /// </summary>
        private const string MONTH_CARD_DAILY_REWARD = "currency#diamond#100";
        /// <summary>
        /// What the main screen's box opened with the rare key gives.
        /// </summary>
        private const string RARE_KEY_BOX_REWARD = "currency#diamond#50";

        private void RegisterActivity()
        {
            On<ReceiveRechargeRequest>(OnReceiveRecharge);
            On<OpenMainUIBoxRequest>(OnOpenMainUIBox);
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
            Log(player.roleName + " month card " + request.dataId + ": " + response.state);
            session.Send(30087, response);
            if (response.state == ErrorCode.OK)
            {
                player.monthCards[request.dataId] = today;
                GiveReward(session, MONTH_CARD_DAILY_REWARD);
            }
        }

        /// <summary>
        /// Adds a reward "kind#id#count" to the player: gold and diamond to the balance, anything else to the bag.
        /// </summary>
        private static void AddReward(PlayerData player, string reward)
        {
            string[] parts = reward.Split('#');
            int count = int.Parse(parts[2]);
            string key = parts[0] + "#" + parts[1];
            if (key == "currency#gold") player.gold += count;
            else if (key == "currency#diamond") player.diamond += count;
            else player.bag[key] = player.bag.GetValueOrDefault(key) + count;
        }

        /// <summary>
        /// Adds rewards to the player and pushes the new balance with the rewards.
        /// </summary>
        private static void GiveReward(Session session, params string[] rewards)
        {
            PlayerData player = session.player;
            foreach (string reward in rewards) AddReward(player, reward);
            session.Send((int)G2C_PROTO.CHANGE_BALANCE_RESPONSE, new ChangeBalanceResponse { gold = player.gold, diamond = player.diamond, rewards = new List<string>(rewards) });
        }

        /// <summary>
        /// Opens the main screen's box with the player's rare key, once; the reward is pushed before the reply.
        /// </summary>
        private void OnOpenMainUIBox(Session session, OpenMainUIBoxRequest request)
        {
            PlayerData player = session.player;
            var response = new OpenMainUIBoxResponse { state = player.rareKeyReceived ? ErrorCode.REWARD_RECEIVED : ErrorCode.OK };
            Log(player.roleName + " rare key box: " + response.state);
            if (!player.rareKeyReceived)
            {
                player.rareKeyReceived = true;
                GiveReward(session, RARE_KEY_BOX_REWARD);
            }
            session.Send(30062, response);
        }
    }
}
