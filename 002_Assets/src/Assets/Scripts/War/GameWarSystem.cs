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

        public static GameWarSystem GetWarSystem()
        {
            return GameRoot.instance.currentGameState as GameWarSystem;
        }

        public static WarLogic GetMainLogic()
        {
            GameWarSystem warSystem = GetWarSystem();
            return warSystem == null ? null : warSystem.mainLogic;
        }

        public void OnEnter(object parameters)
        {
        }

        public void OnExit()
        {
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
