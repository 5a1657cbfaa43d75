using Utils;

namespace War.GameMode
{
    public partial class BossGameMode : WarGameMode
    {
        /// <summary>
        /// 队伍积分发生变化
        /// </summary>
        /// <param name="camp"></param>
        /// <param name="score"></param>
        public delegate void OnTeamScoreChanged(int camp, int score);

        /// <summary>
        /// 玩家个人积分发生变化
        /// </summary>
        /// <param name="playerIndex"></param>
        /// <param name="score"></param>
        public delegate void OnPlayerScoreChanged(int playerIndex, int score);

        /// <summary>
        /// 游戏结束
        /// </summary>
        /// <param name="winCamp">胜利方阵营</param>
        public delegate void OnGameEnd(int winCamp);

        /// <summary>
        /// 游戏结束
        /// </summary>
        /// <param name="winCamp">胜利方阵营</param>
        public delegate void OnForthcomingGameEnd(int winCamp);

        /// <summary>
        /// 死亡角色复活时间流逝（不传入剩余时间代表复活成功）
        /// </summary>
        /// <param name="roleIndex"></param>
        /// <param name="lastTime"></param>
        public delegate void OnDeadRoleElapse(int roleIndex, FFloat lastTime);

        /// <summary>
        /// Boss出现
        /// </summary>
        /// <param name="roleIndex"></param>
        public delegate void OnBossStartEvent(int roleIndex,int camp);

        /// <summary>
        /// Boss死亡
        /// </summary>
        /// <param name="roleIndex"></param>
        public delegate void OnBossDeadEvent(int roleIndex);

        /// <summary>
        /// 死亡角色复活时间节点
        /// </summary>
        private class DeadRoleNode
        {
            /// <summary>
            /// The class is private to BossGameMode, so only its partial parts can create these
            /// nodes.
            /// </summary>
            public int roleIndex;           //角色下标
            /// <summary>
            /// This uses the same FFloat type as the lastTime reported by OnDeadRoleElapse.
            /// </summary>
            public FFloat currentTime;      //剩余时间
        }

        /// <summary>
        /// 结界启动
        /// </summary>
        public delegate void OnFlowerStart(int[] initCampCounts);

        /// <summary>
        /// 占领结界消失
        /// </summary>
        public delegate void OnFlowerHideEvent();

        /// <summary>
        /// 占领结界变化
        /// </summary>
        public delegate void OnFlowerCampChanged(int camp, int count);

        /// <summary>
        /// 占领时间流逝加倍
        /// </summary>
        public delegate void OnScoreExternalTimeBegin();

        /// <summary>
        /// 棒球被占领时抛出
        /// </summary>
        /// <param name="index"></param>
        public delegate void OnFlowerOccEvent(int index);

        /// <summary>
        /// 棒球单阵营占领完成
        /// </summary>
        /// <param name="index"></param>
        public delegate void OnFlowerCampOccCompleteEvent(int index,int camp);

        /// <summary>
        /// 棒球开始刷新事件
        /// </summary>
        public delegate void OnFlowerStartEvent();

        /// <summary>
        /// 棒球最后一波提示事件
        /// </summary>
        public delegate void OnFlowerLastTimeStart();

        /// <summary>
        /// 游戏开始准备结束
        /// </summary>
        public delegate void OnGameBeginEnd();
    }
}
