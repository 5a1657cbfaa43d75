/*
 * Shared rules for score-based modes. OnStartGame resolves the configured item ids, sizes the two
 * team scores and the per-player scores, and starts the item and refresh logic. While RUNNING,
 * that logic runs before the roles each frame, and the revive queue counts down after them. Dead
 * players wait playerReliveTime in the order they died and are revived at GetRelivePosition.
 * OnTimeEnd switches to END once and reports the camp with the higher team score.
 */
using System.Collections.Generic;
using Utils;
using War.GameMode.Logic;

namespace War.GameMode
{
    /// <summary>
    /// 通用玩法基类：队伍和个人积分、道具刷新、死亡复活、时间到按积分决胜负
    /// </summary>
    public abstract class AbstractCommonMode : WarGameMode
    {
        /// <summary>
        /// 玩法状态
        /// </summary>
        public enum State
        {
            RUNNING = 0,
            END = 1
        }

        /// <summary>
        /// 游戏结束（胜利阵营，-1 平局）
        /// </summary>
        public delegate void OnGameEnd(int winCamp);

        /// <summary>
        /// 死亡角色复活剩余时间（0 为复活）
        /// </summary>
        public delegate void OnDeadRoleElapse(int roleIndex, FFloat lastTime);

        /// <summary>
        /// 等待复活的角色
        /// </summary>
        private class DeadRoleNode
        {
            public int roleIndex;
            public FFloat currentTime;
        }

        /// <summary>
        /// Called once, with the winning camp, when time runs out.
        /// </summary>
        public OnGameEnd gameEndHandler;
        /// <summary>
        /// Called every frame for each waiting role with its remaining time, and with 0 when it
        /// revives.
        /// </summary>
        public OnDeadRoleElapse deadRoleElapseHandler;

        /// <summary>
        /// Two entries, indexed by camp 0 and 1.
        /// </summary>
        protected int[] __teamScore;
        /// <summary>
        /// One entry per user, in totalUserInfo order.
        /// </summary>
        protected int[] __playersScoreData;
        /// <summary>
        /// A linked list, so entries can be removed during the walk without shifting the others.
        /// </summary>
        private LinkedList<DeadRoleNode> __deadRoles = new LinkedList<DeadRoleNode>();
        private GameItemLogic __itemLogic;
        private RoleItemRefreshLogic __refreshLogic;

        public State state { get; protected set; }

        public int[] teamScore
        {
            get { return __teamScore; }
        }

        public int[] playersScore
        {
            get { return __playersScoreData; }
        }

        /// <summary>
        /// 道具在 SkillTerrainItemTable 里的下标（没有配置为 -1）
        /// </summary>
        public int AddHPItemConfigIndex { get; private set; }
        public int BigAddHPItemConfigIndex { get; private set; }
        public int AddRoleItemConfigIndex { get; private set; }

        protected AbstractCommonMode(ModeData modeData)
            : base(modeData)
        {
        }

        /// <summary>
        /// 玩法配置
        /// </summary>
        public abstract AbstractCommonConfig GetConfig();

        public override void OnStartGame()
        {
            base.OnStartGame();
            AbstractCommonConfig config = GetConfig();
            Dictionary<int, int> itemIndexMap = Table.GameTableManager.instance.GetTable<Table.SkillTerrainItemTable>().indexMap;
            int index;
            // Ids missing from SkillTerrainItemTable become -1 instead of failing.
            AddHPItemConfigIndex = itemIndexMap.TryGetValue(config.addHPItemId, out index) ? index : -1;
            BigAddHPItemConfigIndex = itemIndexMap.TryGetValue(config.bigAddHPItemId, out index) ? index : -1;
            AddRoleItemConfigIndex = itemIndexMap.TryGetValue(config.addRoleItemId, out index) ? index : -1;
            __teamScore = new int[2];
            __playersScoreData = new int[modeData.totalUserInfo.Length];
            __itemLogic = new GameItemLogic(this);
            __refreshLogic = new RoleItemRefreshLogic(this);
            // Set last, once the item and refresh logic exist; the run methods use them only while
            // RUNNING.
            state = State.RUNNING;
        }

        public override void OnBeginRoleRun(FFloat elapse)
        {
            base.OnBeginRoleRun(elapse);
            // After END, item logic and refreshes stop.
            if (state != State.RUNNING) return;
            __itemLogic.Run(elapse);
            __refreshLogic.Run(elapse);
        }

        public override void OnEndRoleRun(FFloat elapse)
        {
            base.OnEndRoleRun(elapse);
            if (state != State.RUNNING) return;
            LinkedListNode<DeadRoleNode> node = __deadRoles.First;
            while (node != null)
            {
                // Next is read first because the current node may be removed.
                LinkedListNode<DeadRoleNode> next = node.Next;
                DeadRoleNode deadRole = node.Value;
                deadRole.currentTime -= elapse;
                // E.g. a relive time of 5 with elapse 1 reports 4, 3, 2 and 1, then reports 0 and
                // revives on the fifth frame.
                if (deadRole.currentTime <= 0)
                {
                    __deadRoles.Remove(node);
                    if (deadRoleElapseHandler != null) deadRoleElapseHandler(deadRole.roleIndex, new FFloat(0));
                    Relive(deadRole.roleIndex);
                }
                else if (deadRoleElapseHandler != null) deadRoleElapseHandler(deadRole.roleIndex, deadRole.currentTime);
                node = next;
            }
        }

        /// <summary>
        /// 玩家死亡后等待复活
        /// </summary>
        public override void OnRoleDead(int killedRoleIndex, int roleIndex)
        {
            base.OnRoleDead(killedRoleIndex, roleIndex);
            // Only players are queued for revival; other roles stay dead.
            if (!(mainLogic.warRoles[roleIndex] is WarPlayer)) return;
            DeadRoleNode node = new DeadRoleNode();
            node.roleIndex = roleIndex;
            node.currentTime = new FFloat(GetConfig().playerReliveTime);
            __deadRoles.AddLast(node);
        }

        private void Relive(int roleIndex)
        {
            WarPlayer player = mainLogic.warRoles[roleIndex] as WarPlayer;
            // Position and facing come from the mode's GetRelivePosition and ReliveFaceRole.
            player.Relive(GetRelivePosition(player));
            ReliveFaceRole(player.playerIndex);
        }

        /// <summary>
        /// 时间到：积分高的阵营获胜，相同为平局
        /// </summary>
        protected override void OnTimeEnd()
        {
            // Keeps a second time-out from ending the game twice.
            if (state == State.END) return;
            state = State.END;
            // Scores of [3, 5] give camp 1; [4, 4] gives -1, a draw.
            int winCamp = __teamScore[0] > __teamScore[1] ? 0 : __teamScore[0] < __teamScore[1] ? 1 : -1;
            if (gameEndHandler != null) gameEndHandler(winCamp);
        }
    }
}
