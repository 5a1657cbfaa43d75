namespace Table
{
    /// <summary>
    /// 段位表(荣誉之路): 达到奖杯数可领的奖励
    /// </summary>
    public class RankTable : ConfigTable<RankTable.Config>
    {
        public class Config : TableConfig
        {
            public int cupCount;                    //所需奖杯数
            /// <summary>
            /// Uses the same "type#id#count" format as the mall rewards.
            /// </summary>
            public string smallDanReward;           //奖励 "类型#id#数量"
            public string rewardIcon;               //奖励图标, "-1"为按奖励取
        }
    }
}
