/*
 * Starts a recharge through the payment SDK, using the price and localized name from the recharge
 * table row for dataId; dataId is also sent as the attach field.
 */
using Table;

namespace Logic
{
    /// <summary>
    /// 应用内购买: 按充值表为商品下单, 由支付SDK(WinnerSDK)付款; 付款结果由SDK回调, 到账由服务器处理
    /// </summary>
    public class IAPPurchase
    {
        public static readonly IAPPurchase instance = new IAPPurchase();

        private int __orderCount;

        /// <summary>
        /// 为充值表中的商品下单并调起支付
        /// </summary>
        public void OnRequsetOrderMsg(string dataId)
        {
            RechargeTable table = GameTableManager.instance.GetTable<RechargeTable>();
            RechargeTable.Config config = table.configs[table.indexMap[int.Parse(dataId)]];
            SDK.WinnerSDK sdk = SDK.WinnerSDK.Instance;
            // Order ids are the player id plus a counter that starts at 1 on each run, so "p_1" is
            // followed by "p_2".
            sdk.Recharge(new SDK.RechargeVO
            {
                orderId = GameRoot.instance.gamePlayer.playerId + "_" + (++__orderCount),
                money = config.money,
                uid = sdk.Uid,
                token = sdk.Token,
                productname = CommMethod.GetStrLanguage(config.nameIndex),
                attach = dataId,
            });
        }
    }
}
