namespace Logic
{
    /// <summary>
    /// 玩家数据 (GameRoot.instance.gamePlayer), 登录回复填充
    /// </summary>
    public class GamePlayer
    {
        public string playerId;
        public string userId;
        public string roleName;
        public int level;
        public int exp;
        /// <summary>
        /// 当前英雄id
        /// </summary>
        public string heroId;
        /// <summary>
        /// 奖杯数
        /// </summary>
        public int curCup;
        /// <summary>
        /// 头像id
        /// </summary>
        public string HeadImg;
        public int gold;
        public int diamond;
        /// <summary>
        /// 战斗中本地玩家的阵营
        /// </summary>
        public int warCamp;
    }
}
