/*
 * Game state for a battle. OnEnter reads the war mode from the server message, picks the client
 * mode from the table row's type and initialises it. Run drives that client every frame. Once a
 * logic exists and the client's UI is disabled, Run posts quest progress and returns to the home
 * state after BACK_HOME_TIME seconds. OnExit tears down both the client mode and the logic.
 */
using com.storm.message.pvp;
using Table;
using War.ClientMode;

namespace War
{
    /// <summary>
    /// 战斗状态系统（GameState.GAME_WAR）：参数为主服务器的 NotifyWarInfoResponse，
    /// 按玩法建立客户端（Boss玩法 FlagWarMode，夺旗 TakeFlagClientMode），比赛结束后回到主城
    /// </summary>
    public class GameWarSystem : IGameStateSystem
    {
        /// <summary>
        /// 比赛结束后停留多久回主城（秒）
        /// </summary>
        public const float BACK_HOME_TIME = 3f;

        /// <summary>
        /// 当前战斗逻辑
        /// </summary>
        public WarLogic mainLogic;

        /// <summary>
        /// 本局本地玩家的任务统计
        /// </summary>
        public Quest.WarQuestManager questManager = new Quest.WarQuestManager();

        /// <summary>
        /// 当前玩法的客户端
        /// </summary>
        public WarNetMode clientMode;

        private float __endTime;

        public static GameWarSystem GetWarSystem()
        {
            // Returns null whenever the current game state is not a battle.
            return GameRoot.instance.currentGameState as GameWarSystem;
        }

        public static WarLogic GetMainLogic()
        {
            GameWarSystem warSystem = GetWarSystem();
            // Callers get null both outside a battle and before the logic has been set.
            return warSystem == null ? null : warSystem.mainLogic;
        }

        /// <summary>
        /// 比赛开始（mainLogic 已放入玩家）：开始统计本地玩家的任务
        /// </summary>
        public void OnStartGame(int clientPlayerIndex)
        {
            // mainLogic must already be set, because the quest manager is bound to it here.
            questManager.Init(mainLogic, clientPlayerIndex);
        }

        /// <summary>
        /// 比赛结束：上报任务进度
        /// </summary>
        public void OnGameEnd()
        {
            questManager.PostToServer();
            // The quests are cleared right after posting, and OnExit clears them again.
            questManager.Clear();
        }

        public void OnEnter(object parameters)
        {
            NotifyWarInfoResponse msg = (NotifyWarInfoResponse)parameters;
            WarModeTable table = GameTableManager.instance.GetTable<WarModeTable>();
            // The mode id arrives as a string, is parsed as an integer and is mapped to a table
            // index; an id that is not numeric throws.
            int configIndex = table.indexMap[int.Parse(msg.warModeId)];
            // Type 1 selects FlagWarMode, and every other type uses TakeFlagClientMode.
            if (table.configs[configIndex].type == 1) clientMode = new FlagWarMode(configIndex, 0);
            else clientMode = new TakeFlagClientMode(configIndex, 0);
            // Resetting the timer makes the end-of-match sequence start fresh for this battle.
            __endTime = 0;
            clientMode.Init(msg);
        }

        public void OnExit()
        {
            questManager.Clear();
            if (clientMode != null)
            {
                clientMode.Destroy();
                clientMode = null;
            }
            if (mainLogic != null)
            {
                mainLogic.Destroy();
                mainLogic = null;
            }
        }

        public void OnPushMsgNode(Net.NetClient.MsgNode msgNode)
        {
        }

        /// <summary>
        /// 运行客户端；比赛结束（界面不再响应）时上报任务进度，BACK_HOME_TIME 秒后回主城
        /// </summary>
        public void Run(float elpase)
        {
            if (clientMode == null) return;
            clientMode.Run();
            // The end sequence waits until a logic exists and the client's UI has been switched
            // off.
            if (mainLogic == null || clientMode.isUIEnable) return;
            // A timer of 0 marks the first ended frame, so progress is posted there.
            if (__endTime == 0) OnGameEnd();
            __endTime += elpase;
            // For example, with 0.5-second frames the state switches on the sixth ended frame,
            // when the timer reaches 3.0.
            if (__endTime >= BACK_HOME_TIME) GameRoot.instance.SetGameState(GameState.GAME_HOME);
        }
    }
}
