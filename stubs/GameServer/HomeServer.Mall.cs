// Stand-in of the game's server (not part of the game).
using com.storm.message;
using com.storm.message.mall;
using Table;

namespace GameServer
{
    public partial class HomeServer
    {
        private void RegisterMall()
        {
            On<ShopResourceBuyGoodsRequest>(OnBuyBox);
        }

        /// <summary>
        /// Sells a box of MallBoxTable for its price in gold (refused without enough): its contents are pushed
        /// before the reply.
        /// </summary>
        private void OnBuyBox(Session session, ShopResourceBuyGoodsRequest request)
        {
            PlayerData player = session.player;
            MallBoxTable table = GameTableManager.instance.GetTable<MallBoxTable>();
            MallBoxTable.Config box = table.configs[table.indexMap[int.Parse(request.dataId)]];
            var response = new ShopResourceBuyGoodsResponse { state = player.gold < box.price ? ErrorCode.GOLD_NOT_ENOUGH : ErrorCode.OK };
            Log(player.roleName + " (" + player.gold + " gold) buys box " + request.dataId + ": " + response.state);
            if (response.state == ErrorCode.OK)
            {
                player.gold -= box.price;
                GiveReward(session, box.rewards);
            }
            session.Send(30060, response);
        }
    }
}
