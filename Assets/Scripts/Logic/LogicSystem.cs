namespace Logic
{
    /// <summary>
    /// 逻辑系统: 玩家数据更新的通知
    /// </summary>
    public class LogicSystem
    {
        public static readonly LogicSystem Single = new LogicSystem();

        /// <summary>
        /// 玩家数据(gamePlayer)更新后触发
        /// </summary>
        public event System.Action UpdateGamePlayer_Event;

        /// <summary>
        /// 玩家数据已更新, 通知监听者
        /// </summary>
        public void UpdateGamePlayer()
        {
            // The singleton event keeps every subscriber alive until it unsubscribes.
            if (UpdateGamePlayer_Event != null)
                UpdateGamePlayer_Event();
        }
    }
}
