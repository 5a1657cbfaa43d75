/*
 * Runs flag capture between camps. Each camp owns a flag at its home position; an opposing camp
 * captures it by standing near it until a percentage fills, then carries it to its own flag's home
 * and stays there to score. FlagLogic holds the flags, counts down before revealing them, then
 * ticks every Flag each frame. Flag tracks capture progress, the current carrier and whether it
 * lies away from home, and reports each transition through FlagLogic's delegate fields, which the
 * owning TakeFlagGameMode subscribes to. Home, target and enemy pairing come from the mode's
 * config.flagPositions in mirrored order.
 */
namespace War.GameMode.Logic
{
    using UnityEngine;
    using Utils;
    using Config;
    using Table;
    using War.Actor;

    /// <summary>
    /// 玩家夺取旗子逻辑.
    /// </summary>
    public class FlagLogic
    {
        #region ==============================Clasesss=====

        /// <summary>
        /// 旗子部分.
        /// </summary>
        public class Flag
        {
            #region ======Datas====

            /// <summary>
            /// 初始位置
            /// </summary>
            private Vector3 initPosition;

            /// <summary>
            /// Home position of the mirrored flag, which is this flag's enemyFlag; a carrier
            /// standing within flagRadius of it can score.
            /// </summary>
            private Vector3 targetPosition;

            /// <summary>
            /// Visual for this flag, created in the constructor; every use is null-checked, so the
            /// logic still runs when it is absent.
            /// </summary>
            private IFlagActor __actor;

            /// <summary>
            /// 旗子主体编号
            /// </summary>
            public int ownerIndex { get; private set; }

            /// <summary>
            /// 占领的阵营编号
            /// </summary>
            public int ownerCamp { get; private set; }

            /// <summary>
            /// 占领的百分比
            /// </summary>
            public int ownerCampPercent { get; private set; }

            /// <summary>
            /// 插旗进度
            /// </summary>
            public int putFlagPercent { get; private set; }

            /// <summary>
            /// 玩家编号
            /// </summary>
            public int ownerPlayerIndex { get; private set; }

            /// <summary>
            /// Adds a signed amount and clamps the result to 0..100. For example 95 + 10 gives 100
            /// and 3 - 10 gives 0, so isOccupy turns true exactly when the top of the range is
            /// reached.
            /// </summary>
            public void addOwnerCampPercent(int add)
            {
                this.ownerCampPercent += add;
                if (this.ownerCampPercent < 0)
                {
                    this.ownerCampPercent = 0;
                }

                if (this.ownerCampPercent > 100)
                {
                    this.ownerCampPercent = 100;
                }
            }

            /// <summary>
            /// 是否已经被占领
            /// </summary>
            public bool isOccupy()
            {
                return this.ownerCampPercent >= 100;
            }

            /// <summary>
            /// 是否展示出来！
            /// </summary>
            public bool isShow { get; private set; }

            /// <summary>
            /// 是否被敌方带走了.
            /// </summary>
            public bool isCampOut { get; private set; }

            /// <summary>
            /// World position. While the flag is carried it follows the carrier each tick, and
            /// after a drop it stays where the carrier was; DropDown compares it with initPosition.
            /// </summary>
            public Vector3 position { get; set; }

            /// <summary>
            /// 对面的旗子.
            /// </summary>
            public Flag enemyFlag { get; set; }
            /// <summary>
            /// FlagLogic that created this flag; the mode config, the main logic and the event
            /// delegates are all reached through it.
            /// </summary>
            private FlagLogic __owner;
            #endregion

            #region methods =======
            /// <summary>
            /// Starts neutral, hidden, at home and with no carrier. ownerIndex is both the flag's
            /// slot in FlagLogic.flags and the camp the flag belongs to, which is how later checks
            /// tell enemy players (player.camp != ownerIndex) apart from defenders.
            /// </summary>
            public Flag(
                FlagLogic owner, Vector3 position, int ownerIndex, Vector3 targetPosition)
            {
                __owner = owner;
                this.position = position;
                this.initPosition = position;
                this.targetPosition = targetPosition;
                this.ownerIndex = ownerIndex;
                this.ownerCamp = TakeFlagGameMode.NON_ALIGNED_CAMP_INDEX;

                // Fixed visual parameters for the actor: its radius, three start angles and a spin
                // speed; the three resource strings are passed to the factory as they are.
                var radius = 1.8f;
                var rotates = new float[] { 0f, 120f, 240f };
                var rotateSpeed = 1.8f;

                this.__actor =
                    __owner.__owner.mainLogic.actorFactory.CreateFlagActor(
                        position,
                        ownerIndex, radius,
                        "roles.unity3d#huaguaihong", "roles.unity3d#huaguailan", "roles.unity3d#huahuren",
                        rotates, rotateSpeed);

                this.isCampOut = false;
                this.isShow = false;
                this.ownerPlayerIndex = -1;

                // Subscribes to every war player's repel event so that a carrier hit by an enemy
                // can drop this flag; players are addressed as 0..warPlayerIndices.Length - 1.
                var playerCount = __owner.__owner.mainLogic.warPlayerIndices.Length;
                for (var i = 0; i < playerCount; i++)
                {
                    var roleNode = __owner.__owner.mainLogic.GetWarPlayerByIndex(i);
                    roleNode.roleDarttedRepelHandler += OnDarttedRepel;
                }
            }

            /// <summary>
            /// Drops the flag when its carrier is repelled. Every condition must hold: capture is
            /// at 100, source and target are in different camps, a carrier exists, the target is
            /// not of this flag's own camp, and the target is that carrier. Roles that are not
            /// WarPlayer fail the cast and are ignored.
            /// </summary>
            void OnDarttedRepel(WarRole sourceRole, WarRole targetRole)
            {
                if (!isOccupy())
                {
                    return;
                }

                if (sourceRole.camp != targetRole.camp)
                {
                    if (ownerPlayerIndex != -1)
                    {
                        if (targetRole.camp != ownerIndex)
                        {
                            WarPlayer player = targetRole as WarPlayer;
                            if (player != null)
                            {
                                if (player.playerIndex == ownerPlayerIndex)
                                {
                                    DropDown();
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Only switches visibility and the isShow gate that Run checks; progress, carrier and
            /// position are left as they are.
            /// </summary>
            public void Show(bool isShow)
            {
                this.isShow = isShow;

                if (__actor != null)
                {
                    __actor.OnShow(isShow);
                }
            }

            /// <summary>
            /// Sends the flag home. It is made visible, its progress, owner camp and carrier are
            /// cleared, isCampOut is cleared and it moves back to initPosition. This runs after a
            /// score and when the flag's own camp recaptures it away from home.
            /// </summary>
            public void Reset()
            {
                if (__actor != null)
                {
                    __actor.OnShow(true);
                }

                this.isCampOut = false;
                this.ResetPercent();

                this.position = initPosition;
                if (__actor != null)
                {
                    __actor.OnReset();
                    __actor.SetPosition(this.position);
                }
            }

            /// <summary>
            /// 掉落指定的军团
            /// </summary>
            public void DropDown()
            {
                // The handler runs before ResetPercent so it still receives the carrier's player
                // index; after this call ownerPlayerIndex is -1.
                if (__owner.flagDropDownHandler != null)
                {
                    __owner.flagDropDownHandler(ownerIndex, this.ownerPlayerIndex);
                }

                this.ResetPercent();

                if (__actor != null)
                {
                    __actor.OnReset();
                }

                // The flag stays at the carrier's last position. It counts as out of home only
                // when farther than flagRadius from initPosition, and that is what later lets its
                // own camp capture it back in addPercentLogic.
                if (Vector3.Distance(this.initPosition, this.position) > __owner.__owner.config.flagRadius)
                {
                    this.isCampOut = true;
                } else 
                {
                    this.isCampOut = false;
                }

                if (__actor != null)
                {
                    __actor.SetPosition(this.position);
                }
            }

            /// <summary>
            /// 重置百分比
            /// </summary>
            private void ResetPercent()
            {
                // Position and isCampOut are left unchanged; each caller decides those.
                this.ownerPlayerIndex = -1;
                this.ownerCamp = TakeFlagGameMode.NON_ALIGNED_CAMP_INDEX;
                this.ownerCampPercent = 0;
                this.putFlagPercent = 0;
            }

            /// <summary>
            /// 检查归属逻辑
            /// </summary>
            private void CheckComplete()
            {
                // Neutral branch, reached only from subPercentLogic after ResetPercent: the flag's
                // progress has decayed to 0 and listeners learn that it has no camp again.
                if (this.ownerCamp == TakeFlagGameMode.NON_ALIGNED_CAMP_INDEX)
                {
                    if (this.ownerCampPercent == 0)
                    {
                        if (__owner.campChangedHandler != null)
                        {
                            __owner.campChangedHandler(this.ownerIndex, this.ownerCamp);
                        }
                    }
                } else 
                {
                    if (this.ownerCamp == TakeFlagGameMode.NON_ALIGNED_CAMP_INDEX)
                    {
                        return;
                    }

                    // Below 100 nothing is raised here; partial progress only updates the actor.
                    if (!isOccupy())
                    {
                        return;
                    }

                    if (__actor != null)
                    {
                        __actor.OnOwnerCampChanged(ownerCamp);
                    }

                    if (__owner.campCompleteHandler != null)
                    {
                        __owner.campCompleteHandler(this.ownerIndex, this.ownerCamp);
                    }

                    // The flag's own camp can reach 100 only while the flag is away from home,
                    // because addPercentLogic refuses it otherwise, so that case sends it home.
                    // When any other camp reaches 100 the actor is hidden and ownerPlayerIndex
                    // becomes the carrier, whom Run then follows.
                    if (this.isCampOut && this.ownerCamp == ownerIndex)
                    {
                        this.Reset();
                    } else
                    {
                        if (__actor != null)
                        {
                            __actor.OnShow(false);
                        }

                        if (this.ownerCamp != this.ownerIndex)
                        {
                            if (__owner.takeFlagPlayerHandler != null)
                            {
                                __owner.takeFlagPlayerHandler(ownerIndex, this.ownerPlayerIndex);
                            }
                            
                        }
                    }
                }
            }

            /// <summary>
            /// Per-tick update in two modes. While the flag is hidden nothing happens; once a camp
            /// holds it at 100 it travels with its carrier, drops on the carrier's death, and
            /// scores from targetPosition. Otherwise the flag is at rest and capture progress
            /// rises, decays or freezes depending on which camps stand within flagRadius.
            /// </summary>
            public void Run(FFloat elapse)
            {
                if (!isShow || (this.ownerCamp != TakeFlagGameMode.NON_ALIGNED_CAMP_INDEX && this.isOccupy()))
                {
                    // 判断玩家是否成功在目标点插旗.
                    if (isShow && this.ownerPlayerIndex >= 0)
                    {
                        // Following the carrier means DropDown leaves the flag where the carrier
                        // died or was hit.
                        WarPlayer player = __owner.__owner.mainLogic.GetWarPlayerByIndex(this.ownerPlayerIndex);
                        this.position = player.GetPosition();

                        if (player.roleStateManager.HasState(ActionDisableTable.ActionType.DIE))
                        {
                            DropDown();
                        }
                        else if (Vector3.Distance(targetPosition, this.position) < __owner.__owner.config.flagRadius)
                        {
                            int currentCamp = -1;
                            // isTake is false, so checking the carrier raises no capture-start or
                            // interrupt events; currentCamp comes back as the only camp near the
                            // target, or -1.
                            bool isMulCamp = this.isMulitplyCampDistance(this.targetPosition, ref currentCamp, false);

                            // Scoring needs the carrier's camp alone at the target and the enemy
                            // flag, whose home this target is, not held at 100. putFlagPercent
                            // starts at 0 and the win fires on the tick after it reaches 100, so
                            // an uncontested carrier scores on the 101st qualifying tick. Leaving,
                            // being contested or an occupied enemy flag pauses the count without
                            // clearing it.
                            if (!isMulCamp && currentCamp == player.camp && !enemyFlag.isOccupy())
                            {
                                if (this.putFlagPercent >= 100) 
                                {
                                    // Order matters: FlagLogic counts the camp win and raises
                                    // campWinHandler, then flagWinHandler credits the carrier, and
                                    // only after that does Reset clear ownerPlayerIndex.
                                    __owner.OnFlagCampWin(this.ownerIndex, this.ownerCamp);

                                    if (__owner.flagWinHandler != null)
                                    {
                                        __owner.flagWinHandler(this.ownerIndex, this.ownerPlayerIndex);
                                    }

                                    this.Reset();
                                }
                                else
                                {
                                    ++ this.putFlagPercent;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // At rest, this scan also assigns or releases the prospective capturer and
                    // raises the capture-start or interrupt events.
                    int currentCamp = -1;
                    bool isMulCamp = this.isMulitplyCampDistance(this.position, ref currentCamp, true);

                    if (!isMulCamp)
                    {
                        // Nobody alive within flagRadius: any capturer is released and progress
                        // decays.
                        if (currentCamp == -1)
                        {
                            if (ownerCampPercent > 0)
                            {
                                if (this.ownerPlayerIndex >= 0)
                                {
                                    if (__owner.interruptTakeFlagingHandler != null)
                                    {
                                        __owner.interruptTakeFlagingHandler(ownerIndex, this.ownerPlayerIndex);
                                    }
                                    this.ownerPlayerIndex = -1;
                                }

                                this.subPercentLogic();
                            }
                        }
                        else
                        {
                            // A different camp must first wear the current camp's progress down to
                            // 0 before its own can rise. With progress at 0, or with the same
                            // camp, progress grows. Example at 5 per tick: camp 0 at 20 needs 4
                            // ticks of camp 1 alone to reach 0 (15, 10, 5, 0), and camp 1 then
                            // starts from 5.
                            if (ownerCamp != currentCamp && ownerCampPercent > 0)
                            {
                                this.subPercentLogic();
                            }
                            else
                            {
                                this.addPercentLogic(currentCamp);
                            }
                        }
                    }
                    else
                    {
                        // With several camps inside the radius, progress freezes and only the
                        // actor is told.
                        if (__actor != null)
                        {
                            __actor.OnMultiplyCampInFlower();
                        }
                    }
                }
            }

            /// <summary>
            /// 是否有多个阵营在距离里面
            /// </summary>
            public bool isMulitplyCampDistance(Vector3 position, ref int currentCamp, bool isTake)
            {
                int i;
                int playerCount;
                playerCount = __owner.__owner.mainLogic.warPlayerIndices.Length;
                bool ret = false;

                WarPlayer player;
                // First releases a carrier who died or is beyond flagRadius of position, and
                // raises the interrupt event only when isTake is set.
                if (this.ownerPlayerIndex >= 0)
                {
                    player = __owner.__owner.mainLogic.GetWarPlayerByIndex(this.ownerPlayerIndex);
                    if (player.roleStateManager.HasState(ActionDisableTable.ActionType.DIE) || 
                        Vector3.Distance(player.GetPosition(), position) > __owner.__owner.config.flagRadius)
                    {
                        if (isTake && __owner.interruptTakeFlagingHandler != null)
                        {
                            __owner.interruptTakeFlagingHandler(ownerIndex, this.ownerPlayerIndex);
                        }
                        this.ownerPlayerIndex = -1;
                    }
                }

                // Scans living players within flagRadius in index order. The first one not of this
                // flag's camp becomes ownerPlayerIndex if no carrier is set, and every player in
                // range counts toward currentCamp. The scan stops at the first player of a second
                // camp and returns true. Example: players 0 (camp 0) and 2 (camp 1) in range of
                // flag 0 set ownerPlayerIndex to 2 and return true.
                for (i = 0; i < playerCount; i++)
                {
                    player = __owner.__owner.mainLogic.GetWarPlayerByIndex(i);
                    if (player.roleStateManager.HasState(ActionDisableTable.ActionType.DIE))
                    {
                        continue;
                    }

                    if (Vector3.Distance(player.GetPosition(), position) > __owner.__owner.config.flagRadius)
                    {
                        continue;
                    }
                    
                    if (player.camp != this.ownerIndex && this.ownerPlayerIndex == -1)
                    {
                        ownerPlayerIndex = i;
                        if (isTake && __owner.takeFlagingHandler != null)
                        {
                            __owner.takeFlagingHandler(ownerIndex, this.ownerPlayerIndex);
                        }
                    }

                    if (currentCamp == -1)
                    {
                        currentCamp = player.camp;
                    }
                    else
                    {
                        if (currentCamp != player.camp)
                        {
                            ret = true;
                            break;
                        }
                    }
                }

                return ret;
            }

            /// <summary>
            /// Removes one tick of progress from the current camp. At 0 the flag turns neutral but
            /// keeps ownerPlayerIndex, so a player still standing there remains the capturer, and
            /// CheckComplete raises campChangedHandler.
            /// </summary>
            public void subPercentLogic()
            {
                int subPercent = __owner.__owner.config.flagOccupyPercentPerFrame;

                if (isCampOut)
                {
                    subPercent = __owner.__owner.config.flagOccupyPercentPerFrame;
                }
                this.addOwnerCampPercent(-subPercent);
                if (__actor != null)
                {
                    __actor.OnOwnerPercentSub(ownerCamp, this.ownerCampPercent);
                }

                if (this.ownerCampPercent <= 0)
                {
                    int playerIndex = this.ownerPlayerIndex;
                    this.ResetPercent();
                    this.ownerPlayerIndex = playerIndex;
                    this.CheckComplete();
                }
            }

            /// <summary>
            /// A camp cannot capture its own flag while it sits at home; away from home it can,
            /// which returns the flag. Otherwise the flag switches to currentCamp and gains
            /// flagOccupyPercentPerFrame. At 4 per tick, an uncontested camp needs 25 ticks to go
            /// from 0 to 100 and complete the capture.
            /// </summary>
            public void addPercentLogic(int currentCamp)
            {
                if (!this.isCampOut)
                {
                    if (currentCamp == ownerIndex)
                    {
                        return;
                    }
                }

                ownerCamp = currentCamp;
                int addPercent = __owner.__owner.config.flagOccupyPercentPerFrame;
                this.addOwnerCampPercent(addPercent);

                if (__actor != null)
                {
                    __actor.OnOwnerPercentAdd(ownerCamp, this.ownerCampPercent);
                }

                this.CheckComplete();
            } 
            #endregion
        }
        #endregion

        #region ======================logic=============

        #region =================datas===========

        /// <summary>
        /// Arguments are a flag index, which equals the flag's own camp, and a camp.
        /// </summary>
        public delegate void DelegateFlagCamp(int ownerIndex, int camp);

        /// <summary>
        /// Callers pass the flag index (the flag's own camp) as the first argument and a player
        /// index as the second.
        /// </summary>
        public delegate void DelegateTakeFlagPlayer(int camp, int playerIndex);

        /// <summary>
        /// Raised with the neutral camp when a flag's progress decays to 0.
        /// </summary>
        public DelegateFlagCamp campChangedHandler;

        /// <summary>
        /// Raised when a camp's progress on a flag reaches 100.
        /// </summary>
        public DelegateFlagCamp campCompleteHandler;

        /// <summary>
        /// Raised by OnFlagCampWin when a carried flag is scored.
        /// </summary>
        public DelegateFlagCamp campWinHandler;

        /// <summary>
        /// Raised when an enemy capture completes and the player starts carrying the flag.
        /// </summary>
        public DelegateTakeFlagPlayer takeFlagPlayerHandler;

        /// <summary>
        /// Raised when the carrier dies or is repelled by an enemy, with the carrier's index.
        /// </summary>
        public DelegateTakeFlagPlayer flagDropDownHandler;

        /// <summary>
        /// Raised when the carrier scores, before the flag resets.
        /// </summary>
        public DelegateTakeFlagPlayer flagWinHandler;

        /// <summary>
        /// Raised when a player becomes the capturer during a rest-mode scan.
        /// </summary>
        public DelegateTakeFlagPlayer takeFlagingHandler;

        /// <summary>
        /// Raised when the capturer dies, leaves the radius, or the area empties.
        /// </summary>
        public DelegateTakeFlagPlayer interruptTakeFlagingHandler;

        /// <summary>
        /// __isCheck and __currentTime form the start countdown set by StartCheck; while it runs,
        /// the flags are not ticked.
        /// </summary>
        private bool __isCheck;
        private FFloat __currentTime;

        private TakeFlagGameMode __owner;

        /// <summary>
        /// Scored flags per camp, indexed by camp and sized like the mode's teamScore.
        /// </summary>
        private int[] __campCount;

        private FFloat __constantFlowerStartTimeBegin;

        /// <summary>
        /// 旗子集合！
        /// </summary>
        private Flag[] __flags;

        /// <summary>
        /// 旗子（下标 = 所属阵营）
        /// </summary>
        public Flag[] flags
        {
            get { return __flags; }
        }

        private bool __isDispatchEvent;
        #endregion

        #region =========methods=======

        /// <summary>
        /// Builds one flag per team score slot. Flag i sits at flagPositions[i] and targets the
        /// mirrored entry: with two camps, flag 0 targets flagPositions[1] and flag 1 targets
        /// flagPositions[0]. flagPositions therefore needs at least as many entries as teamScore.
        /// </summary>
        public FlagLogic(TakeFlagGameMode owner)
        {
            this.__owner = owner;
            this.__isCheck = false;
            var teamScoreCount = __owner.teamScore.Length;
            this.__campCount = new int[teamScoreCount];
            //初始化
            this.__flags = new Flag[teamScoreCount];

            for (int i = 0; i < __flags.Length; i++)
            {
                __flags[i] = new Flag(
                    this,
                    owner.config.flagPositions[i], i,
                    owner.config.flagPositions[teamScoreCount - i - 1]);
            }

            // Pairing runs in a second pass because during the first loop the mirrored flag may
            // not exist yet.
            for (int i = 0; i < __flags.Length; i++)
            {
                __flags[i].enemyFlag = __flags[__flags.Length - i - 1];
            }

            this.__constantFlowerStartTimeBegin = GameTableManager.instance.GetTable<ConstantTable>().constantConfig.flowerStartBeginTimeTip;
        }

        /// <summary>
        /// Called from Flag.Run when a carrier scores; camp is a real camp index within
        /// __campCount.
        /// </summary>
        private void OnFlagCampWin(int flagIndex, int camp)
        {
            this.__campCount[camp] += 1;
            this.__isCheck = false;

            if (campWinHandler != null)
            {
                campWinHandler(flagIndex, camp);
            }
        }

        /// <summary>
        /// 开始检查.
        /// </summary>
        /// <param name="refreshTime"></param>
        public void StartCheck(float refreshTime)
        {
            this.__isCheck = true;
            this.__currentTime = new FFloat(refreshTime);
            this.__isDispatchEvent = false;
        }

        /// <summary>
        /// Until the countdown expires only the timer moves. On expiry all flags are revealed, and
        /// per-flag ticking starts on the next call. Example: StartCheck(3) with 1-second ticks
        /// shows the flags on the third call and runs them from the fourth.
        /// </summary>
        public void Run(FFloat elapse)
        {
            if (__isCheck)
            {
                // 开场等一段时间，再进行插旗子.
                __currentTime -= elapse;
                if (__currentTime <= 0f)
                {
                    this.Show(true);
                    __isCheck = false;
                }
            }
            else
            {
                foreach (var flag in __flags)
                {
                    flag.Run(elapse);
                }
            }
        }

        public void Show(bool isShow)
        {
            foreach (var flag in __flags)
            {
                flag.Show(isShow);
            }
        }
        #endregion

        #endregion
    }
}
