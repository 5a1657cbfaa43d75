namespace War
{
    /// <summary>
    /// 战斗状态系统（GameState.GAME_WAR）
    /// </summary>
    public class GameWarSystem : IGameStateSystem
    {
        /// <summary>
        /// 当前战斗逻辑
        /// </summary>
        public WarLogic mainLogic;

        /// <summary>
        /// 本局本地玩家的任务统计
        /// </summary>
        public Quest.WarQuestManager questManager = new Quest.WarQuestManager();

        public static GameWarSystem GetWarSystem()
        {
            return GameRoot.instance.currentGameState as GameWarSystem;
        }

        public static WarLogic GetMainLogic()
        {
            GameWarSystem warSystem = GetWarSystem();
            return warSystem == null ? null : warSystem.mainLogic;
        }

        /// <summary>
        /// 比赛开始（mainLogic 已放入玩家）：开始统计本地玩家的任务
        /// </summary>
        public void OnStartGame(int clientPlayerIndex)
        {
            questManager.Init(mainLogic, clientPlayerIndex);
        }

        /// <summary>
        /// 比赛结束：上报任务进度
        /// </summary>
        public void OnGameEnd()
        {
            questManager.PostToServer();
            questManager.Clear();
        }

        public void OnEnter(object parameters)
        {
        }

        public void OnExit()
        {
            questManager.Clear();
            if (mainLogic != null)
            {
                mainLogic.Destroy();
                mainLogic = null;
            }
        }

        public void OnPushMsgNode(Net.NetClient.MsgNode msgNode)
        {
        }

        public void Run(float elpase)
        {
        }
    }
}
