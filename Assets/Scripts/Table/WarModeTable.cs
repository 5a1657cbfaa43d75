/*
 * War mode rows. GetModelById reads a row through the shared id index.
 */
namespace Table
{
    /// <summary>
    /// 战斗玩法表
    /// </summary>
    public class WarModeTable : ConfigTable<WarModeTable.Config>
    {
        public class Config : TableConfig
        {
            public int type;                        //玩法类型（从1开始）
            public int nameIndex;
            public string battleBanner;
            public string configPrefab;             //玩法配置
            public int gameTime;                    //比赛时长（秒）
            public string[] mapRes;                 //地图预制体（按地图下标）
            /// <summary>
            /// The outer index is the talent level; the inner entries are BuffTable list positions,
            /// which TalentInfoUIItem.Init uses directly on configs.
            /// </summary>
            public int[][] talentLevelIndices;      //每个天赋等级可选的天赋(BuffTable下标)
        }

        public Config GetModelById(int id)
        {
            // Unlike HeadDataTable, an unknown id makes the dictionary indexer throw
            // KeyNotFoundException instead of returning null.
            return configs[indexMap[id]];
        }
    }
}
