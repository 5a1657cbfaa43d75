/*
 * Rows for purchasable recharge products, each with a price and the language id of its name.
 */
namespace Table
{
    /// <summary>
    /// 充值表: 可购买的商品(月卡等)与价格
    /// </summary>
    public class RechargeTable : ConfigTable<RechargeTable.Config>
    {
        public class Config : TableConfig
        {
            public int money;                       //价格
            public int nameIndex;                   //名字(语言id)
        }
    }
}
