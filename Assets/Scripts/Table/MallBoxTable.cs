namespace Table
{
    /// <summary>
    /// 商城宝箱表: 宝箱的价格与内容
    /// </summary>
    public class MallBoxTable : ConfigTable<MallBoxTable.Config>
    {
        public class Config : TableConfig
        {
            public int price;                       //价格(金币)
            /// <summary>
            /// Uses the same format that MallCurrencyUIItem splits, where [2] is the count.
            /// </summary>
            public string[] rewards;                //内容 "类型#id#数量"
        }
    }
}
