/*
 * Alternates the flower zones held in the shared FlowerManager between a countdown phase and an
 * active phase. While __isCheck is true, Run counts down, raises the last-wave hint once, and
 * shows the zones when the time reaches zero; otherwise Run advances the manager. Each completed
 * capture scores for the capturing camp. Once one camp has completed bossCreateFlowerCount zones,
 * the boss is summoned for that camp and the zones are hidden, until the boss's death starts a new
 * countdown through StartCheck.
 */
using Utils;

namespace War.GameMode
{
    public partial class BossGameMode
    {
        /// <summary>
        /// 结界逻辑
        /// </summary>
        public class FlowerLogic
        {
            private bool __isCheck;                         //是否开启了检查
            private FFloat __currentTime;                   //当前时间
            private BossGameMode __owner;
            private int __bossCamp;                         //导致产生Boss改变的队伍
            /// <summary>
            /// One counter per team, so a camp reported by the manager must be 0 or 1.
            /// </summary>
            private int[] __campCount;                      //阵营占领结界数量

            private Utils.FFloat __constantFlowerStartTimeBegin;//棒球即将结束标记时间
            private bool __isDispatchEvent;//是否抛出最后一波棒球事件

            /// <summary>
            /// 构造方法
            /// </summary>
            /// <param name="owner"></param>
            public FlowerLogic(BossGameMode owner)
            {
                __owner = owner;
                __isCheck = false;
                __campCount = new int[__owner.teamScore.Length];
                __bossCamp = BossGameMode.NON_ALIGNED_CAMP_INDEX;
                // The manager is created here and stored on the owner, starting in the non-aligned
                // camp; its three events are routed back through this class.
                __owner.__flowerManager = new FlowerManager(__owner.mainLogic,
                    BossGameMode.NON_ALIGNED_CAMP_INDEX,
                    __owner.bossConfig.flowerPositions,
                    __owner.bossConfig.flowerRadius, __owner.bossConfig.flowerOccupyPercentPerFrame,
                    __owner.bossConfig.flowerConfigUrl);
                __owner.__flowerManager.campChangedHandler += OnFlowerCampChanged;
                __owner.__flowerManager.campCompleteHandler += OnFlowerCampComplete;
                __owner.__flowerManager.flowerOccHandler += OnFlowerOcc;
                __constantFlowerStartTimeBegin = Table.GameTableManager.instance.GetTable<Table.ConstantTable>().constantConfig.flowerStartBeginTimeTip;
            }

            /// <summary>
            /// 结界被占领
            /// </summary>
            /// <param name="flowerIndex"></param>
            private void OnFlowerOcc(int flowerIndex)
            {
                if (__owner.flowerOccEventHandler != null) __owner.flowerOccEventHandler(flowerIndex);
            }

            /// <summary>
            /// 阵营占领变化
            /// </summary>
            /// <param name="flowerIndex"></param>
            /// <param name="camp"></param>
            private void OnFlowerCampChanged(int flowerIndex, int camp)
            {
                // Only changes to the non-aligned camp are forwarded, and always with a count of
                // 1.
                if (camp == BossGameMode.NON_ALIGNED_CAMP_INDEX)
                {
                    if (__owner.flowerCampChangedHandler != null) __owner.flowerCampChangedHandler(camp, 1);
                }
            }

            /// <summary>
            /// 阵营占领完成
            /// </summary>
            /// <param name="flowerIndex"></param>
            /// <param name="camp"></param>
            private void OnFlowerCampComplete(int flowerIndex, int camp)
            {
                // In this class a camp's count only goes up here, and is reset only when a new
                // wave opens after a summon.
                __campCount[camp]++;
                __owner.AddOccupyFlowerScore(camp);
                if (__owner.flowerCampChangedHandler != null) __owner.flowerCampChangedHandler(camp, __campCount[camp]);
                if (__owner.flowerCampOccCompleteEventHandler != null) __owner.flowerCampOccCompleteEventHandler(flowerIndex, camp);

                // With bossCreateFlowerCount 3, for example, the third completion by a camp
                // summons the boss for that camp.
                if (__campCount[camp] >= __owner.bossConfig.bossCreateFlowerCount)
                {
                    __owner.AddCreateBossScore(camp);
                    __owner.__bossLogic.StartBoss(camp);
                    // The countdown stays off, so Run keeps calling the hidden manager until the
                    // boss's death restarts the countdown.
                    __isCheck = false;
                    __bossCamp = camp;
                    __owner.__flowerManager.Show(false);
                    if (__owner.flowerHideEventHandler != null) __owner.flowerHideEventHandler();
                }
            }

            /// <summary>
            /// 开始刷新结界检查
            /// </summary>
            public void StartCheck(float refreshTime)
            {
                __isCheck = true;
                __currentTime = new FFloat(refreshTime);
                // Re-arms the last-wave hint so it can fire once in this countdown.
                __isDispatchEvent = false;
            }

            /// <summary>
            /// Boss死亡
            /// </summary>
            public void OnBossDead()
            {
                StartCheck(__owner.bossConfig.bossDeadFlowerRefreshTime);
            }

            /// <summary>
            /// 运行
            /// </summary>
            /// <param name="elapse"></param>
            public void Run(FFloat elapse)
            {
                if (__isCheck)
                {
                    __currentTime -= elapse;

                    // Fires once per countdown, when the remaining time falls to the configured
                    // tip time.
                    if (!__isDispatchEvent && __currentTime <= __constantFlowerStartTimeBegin && __owner.flowerLastTimeStartHandler != null)
                    {
                        __isDispatchEvent = true;
                        __owner.flowerLastTimeStartHandler();
                    }

                    if (__currentTime <= 0)
                    {
                        // __bossCamp stays non-aligned until the first summon, so the first wave
                        // shows the zones as they are; after any summon, each new wave resets
                        // every zone and all counters.
                        if (__bossCamp != BossGameMode.NON_ALIGNED_CAMP_INDEX)
                        {
                            int i;
                            int len = __owner.__flowerManager.currentFlowers.Length;
                            for (i = 0; i < len; ++i)
                            {
                                __owner.__flowerManager.currentFlowers[i].Reset();
                            }
                            for (i = 0; i < __campCount.Length; ++i)
                            {
                                __campCount[i] = 0;
                            }
                        }
                        __owner.__flowerManager.Show(true);
                        // Handlers receive the counter array itself.
                        if (__owner.flowerStartHandler != null) __owner.flowerStartHandler(__campCount);
                        if (__owner.flowerStartEventHandler != null) __owner.flowerStartEventHandler();
                        __isCheck = false;
                    }
                }
                else __owner.__flowerManager.Run(elapse);
            }
        }
    }
}
