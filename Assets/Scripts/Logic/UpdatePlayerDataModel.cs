/*
 * Keeps the rewards from the latest balance-change push. OnChangeBalanceResponse parses the
 * message and copies gold and diamond onto the current GamePlayer. It then replaces the reward
 * list rather than appending to it, and finally asks LogicSystem to refresh, so readers of
 * Single.rewards see only the latest push.
 */
using System.Collections.Generic;
using System.IO;
using com.storm.message.player;

namespace Logic
{
    /// <summary>
    /// 最近一次余额变化获得的奖励("类型#id#数量"), 奖励界面显示它们
    /// </summary>
    public class UpdatePlayerDataModel
    {
        public static readonly UpdatePlayerDataModel Single = new UpdatePlayerDataModel();

        public List<string> rewards = new List<string>();

        /// <summary>
        /// 余额变化推送: 更新玩家金币钻石, 记下奖励, 通知玩家数据已更新
        /// </summary>
        public void OnChangeBalanceResponse(MemoryStream memStream, int length)
        {
            ChangeBalanceResponse response = Message.ProtoMsgHeader.GetMsg<ChangeBalanceResponse>(memStream, length);
            GamePlayer player = GameRoot.instance.gamePlayer;
            player.gold = response.gold;
            player.diamond = response.diamond;
            rewards = response.rewards;
            LogicSystem.Single.UpdateGamePlayer();
        }
    }
}
