/*
 * Moves one boss role through three states. It is DEAD until a camp completes enough flower zones
 * and StartBoss is called, RELIVING while the revive action plays for bossReliveTime, then NORMAL
 * for bossKeepTime while its AI runs. LoadBoss pushes the role once as a dead, hidden member of
 * the non-aligned camp, and every summon reuses it. The boss ends either by being killed, which
 * BossGameMode.OnRoleDead forwards here, or by its keep time running out in Run. Both paths detach
 * the AI, clear the summoning camp's boss markers and restart the flower countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using War.AI;

namespace War.GameMode
{
    public partial class BossGameMode
    {
        /// <summary>
        /// Boss逻辑
        /// </summary>
        public class BossLogic
        {
            /// <summary>
            /// 当前状态
            /// </summary>
            public enum State
            {
                DEAD = 0,               //死亡（不存在）
                RELIVING = 1,           //复活中
                NORMAL = 2              //正常状态
            }

            public const int RELIVE_ACTION_INDEX = 6;                   //复活动作

            /// <summary>
            /// One countdown shared by two states: remaining revive time in RELIVING and remaining
            /// keep time in NORMAL.
            /// </summary>
            private FFloat __currentTime;                               //技能剩余时间
            private BossGameMode __owner;
            private AIManager __aiManager;
            private int __bossConfigIndex;                              //Boss配置在表里的下标
            private int __sneaShowConfigIndex;                          //潜行显示配置在表里的下标

            /// <summary>
            /// 剩余时间
            /// </summary>
            public FFloat currentTime
            {
                get { return __currentTime; }
            }

            /// <summary>
            /// 当前状态
            /// </summary>
            public State currentState
            {
                get;private set;
            }

            /// <summary>
            /// Boss角色下标
            /// </summary>
            public int bossRoleIndex
            {
                get;private set;
            }

            /// <summary>
            /// 构造方法
            /// </summary>
            public BossLogic(BossGameMode owner)
            {
                __owner = owner;
                // bossId is held here briefly and then replaced by its RoleTable row index.
                __bossConfigIndex = owner.bossConfig.bossId;
                bossRoleIndex = -1;
                __bossConfigIndex = Table.GameTableManager.instance.GetTable<Table.RoleTable>().
                    indexMap[__bossConfigIndex];
                __sneaShowConfigIndex = Table.GameTableManager.instance.GetTable<Table.BuffTable>().
                    indexMap[owner.bossConfig.sneakShowBuffId];

                currentState = State.DEAD;

                __aiManager = new AIManager();
                // Loaded while bossRoleIndex is still -1, so the AI controls no role until Relive
                // assigns one.
                __aiManager.LoadConfig(__owner.bossConfig.bossAI, bossRoleIndex, __owner.mainLogic);
            }

            /// <summary>
            /// 加载Boss
            /// </summary>
            public void LoadBoss()
            {
                // The DIE state and hidden actor keep this pushed role inert until StartBoss.
                bossRoleIndex = __owner.mainLogic.PushWarRole(__bossConfigIndex, 1, NON_ALIGNED_CAMP_INDEX);
                WarRole role = __owner.mainLogic.warRoles[bossRoleIndex];
                role.roleStateManager.AddState(Table.ActionDisableTable.ActionType.DIE, true);
                role.roleActor.Show(false);
            }

            /// <summary>
            /// 复活Boss
            /// </summary>
            private void Relive()
            {
                WarRole role = __owner.mainLogic.warRoles[bossRoleIndex];
                role.Relive(__owner.bossConfig.bossPosition);
                // The AI is pointed at the boss only once it is fully revived; Run drives the AI
                // only in NORMAL.
                __aiManager.aiObject.roleIndex = bossRoleIndex;
                currentState = State.NORMAL;
                // Switches the shared countdown from revive time to keep time.
                __currentTime = new FFloat(__owner.bossConfig.bossKeepTime);
            }

            /// <summary>
            /// 开始Boss(创建Boss结果落地)
            /// </summary>
            public void StartBoss(int camp)
            {
                WarRole role = __owner.mainLogic.warRoles[bossRoleIndex];
                // The boss joins the summoning camp, so players of that camp are its allies.
                role.SetCamp(camp);
                role.roleActor.Show(true);
                role.roleActor.PlayTimeAction(RELIVE_ACTION_INDEX, false, __owner.bossConfig.bossReliveTime);
                __currentTime = new FFloat(__owner.bossConfig.bossReliveTime);
                currentState = State.RELIVING;
                // Starts the countdown to this summon's big health items.
                __owner.__itemLogic.OnBossStart();

                //给boss的敌人加上潜行显示buff
                WarPlayer player;
                int i;
                int warPlayerCount = __owner.mainLogic.warPlayerIndices.Length;
                for (i = 0; i < warPlayerCount; ++i)
                {
                    player = __owner.mainLogic.GetWarPlayerByIndex(i);
                    // Each enemy of the summoning camp gets the sneak-show buff on itself, and
                    // allies get the boss marker instead.
                    if (player.camp != camp)
                        __owner.mainLogic.bufferManager.AddBuffer(__sneaShowConfigIndex, player.index, player.index, true);
                    if(player.camp == camp) {
                        player.roleActor.SetBossActive(true);
                    }
                }

                if (__owner.bossStartHandler != null) __owner.bossStartHandler(bossRoleIndex,camp);
            }

            /// <summary>
            /// 角色死亡（通过监听角色死亡事件而触发的事件）
            /// </summary>
            /// <param name="killedRoleIndex"></param>
            /// <param name="roleIndex"></param>
            public void OnRoleDead(int killedRoleIndex, int roleIndex)
            {
                // Roles other than the boss are ignored; Run also calls this, with killer -1, when
                // the keep time ends.
                if (bossRoleIndex == roleIndex)
                {
                    currentState = State.DEAD;
                    // Detaches the AI so it controls no role while the boss is dead.
                    __aiManager.aiObject.roleIndex = -1;
                    WarRole bossRole = __owner.mainLogic.warRoles[bossRoleIndex];
                    bossRole.OnDead();

                    //boss回收后玩家自己视角的boss标志关闭
                    WarPlayer _player;
                    int _i;
                    int _playerCount = __owner.mainLogic.warPlayerIndices.Length;
                    for (_i = 0; _i < _playerCount; ++_i)
                    {
                        _player = __owner.mainLogic.GetWarPlayerByIndex(_i);
                        // bossRole.camp is still the summoning camp set in StartBoss, so only that
                        // camp's markers are cleared.
                        if(_player.camp == bossRole.camp) {
                            _player.roleActor.SetBossActive(false);
                        }
                    }


                    // Restarts the flower countdown with bossDeadFlowerRefreshTime, which leads
                    // toward the next summon.
                    __owner.__flowerLogic.OnBossDead();
                    if (__owner.bossDeadHandler != null) __owner.bossDeadHandler(bossRoleIndex);
                }
            }

            /// <summary>
            /// 得到当前boss还剩余的存在时间
            /// </summary>
            /// <returns></returns>
            public FFloat GetCurrentBossLastTime()
            {
                // In RELIVING the keep time has not started yet, so it is added: 2 seconds of
                // revive left with a keep time of 60 gives 62.
                return currentState == State.RELIVING ? __currentTime + __owner.bossConfig.bossKeepTime : __currentTime;
            }

            /// <summary>
            /// 运行
            /// </summary>
            /// <param name="elapse"></param>
            public void Run(FFloat elapse)
            {
                // Nothing counts down while the boss is dead or before LoadBoss has set the role
                // index.
                if (currentState == State.DEAD || bossRoleIndex == -1) return;

                __currentTime -= elapse;
                if (currentState == State.RELIVING)
                {
                    if (__currentTime <= 0f) Relive();
                }
                else
                {
                    // Running out of keep time counts as a death with no killer and goes through
                    // the same cleanup.
                    if (__currentTime <= 0f) OnRoleDead(-1,bossRoleIndex);
                    else __aiManager.Run(elapse);
                }
            }
        }
    }
}
