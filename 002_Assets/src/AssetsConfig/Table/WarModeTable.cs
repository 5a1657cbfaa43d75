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
        }
    }
}
