/*
 * Runs a two-camp boss match. OnStartGame builds the score arrays, the boss, flower-zone,
 * health-item and role-item sub-logics, the teleport points and the grass areas, then marks the
 * match RUNNING. Each frame, OnBeginRoleRun advances those sub-logics while RUNNING. OnEndRoleRun
 * then counts down revive timers, turns on the score multiplier once, and ends the match when a
 * camp reaches maxScore. Player kills, completed flower captures and boss summons all feed the
 * team and per-player totals, and each change is reported through the public handler fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using War;
using War.AI;
using War.AttackorScript.TerrainItem;
using War.GameMode.Config;

namespace War.GameMode
{
    /// <summary>
    /// Boss战模式的逻辑
    /// </summary>
    public partial class BossGameMode : WarGameMode
    {
        /// <summary>
        /// 无阵营对应的阵营下标
        /// </summary>
        public const int NON_ALIGNED_CAMP_INDEX = 2;

        /// <summary>
        /// 队伍分数发生变化
        /// </summary>
        public OnTeamScoreChanged teamScoreChangedHandler;

        /// <summary>
        /// 玩家分数发生变化
        /// </summary>
        public OnPlayerScoreChanged playerScoreChangedHandler;

        /// <summary>
        /// 游戏结束
        /// </summary>
        public OnGameEnd gameEndHandler;

        /// <summary>
        /// 游戏就要结束了（提示遭遇）
        /// </summary>
        public OnForthcomingGameEnd forthcomingGameEndHandler;

        /// <summary>
        /// 死亡角色复活时间流逝
        /// </summary>
        public OnDeadRoleElapse deadRoleElapseHandler;

        /// <summary>
        /// 出现boss
        /// </summary>
        public OnBossStartEvent bossStartHandler;

        /// <summary>
        /// boss死亡
        /// </summary>
        public OnBossDeadEvent bossDeadHandler;

        /// <summary>
        /// 玩法时间结束，加分翻倍
        /// </summary>
        public OnScoreExternalTimeBegin scoreExternalTimeHandler;

        /// <summary>
        /// 棒球棒刷新事件
        /// </summary>
        public OnFlowerStart flowerStartHandler;

        /// <summary>
        /// 棒球即将开始提示
        /// </summary>
        public OnFlowerLastTimeStart flowerLastTimeStartHandler;

        /// <summary>
        /// 棒球刷新事件（简化参数）
        /// </summary>
        public OnFlowerStartEvent flowerStartEventHandler;

        /// <summary>
        /// 棒球消失事件
        /// </summary>
        public OnFlowerHideEvent flowerHideEventHandler;

        /// <summary>
        /// 棒球单阵营占领变化
        /// </summary>
        public OnFlowerCampChanged flowerCampChangedHandler;

        /// <summary>
        /// 棒球被占领
        /// </summary>
        public OnFlowerOccEvent flowerOccEventHandler;

        /// <summary>
        /// 棒球单阵营占领完成（天胡不会有该事件抛出）
        /// </summary>
        public OnFlowerCampOccCompleteEvent flowerCampOccCompleteEventHandler;

        /// <summary>
        /// 队伍分数
        /// </summary>
        public int[] teamScore
        {
            get
            {
                return __teamScore;
            }
        }

        /// <summary>
        /// 当前游戏模式的状态
        /// </summary>
        public State state
        {
            get
            {
                return __state;
            }
        }

        /// <summary>
        /// 玩家个人积分
        /// </summary>
        public int[] playersScore
        {
            get
            {
                return __playersScoreData;
            }
        }

        /// <summary>
        /// Boss配置
        /// </summary>
        public BossConfig bossConfig
        {
            get;private set;
        }

        /// <summary>
        /// Besides what it exposes, this boss state decides whether player kills earn the boss
        /// bonus in GetKillPlayerScore.
        /// </summary>
        public BossLogic bossLogic
        {
            get { return __bossLogic; }
        }

        /// <summary>
        /// Null until OnStartGame constructs FlowerLogic, which creates the manager and stores it
        /// in __flowerManager.
        /// </summary>
        public FlowerManager flowerManager
        {
            get { return __flowerManager; }
        }

        /// <summary>
        /// Indexed by camp 0 and 1 only; the non-aligned camp 2 has no slot. Its length also sizes
        /// FlowerLogic's per-camp counters.
        /// </summary>
        private int[] __teamScore;              //两只队伍的积分（某种意义上是击杀数）
        private State __state;                  //当前游戏模式的状态
        /// <summary>
        /// Players waiting to revive, each with its remaining time; filled in OnRoleDead and
        /// drained in OnEndRoleRun.
        /// </summary>
        private LinkedList<DeadRoleNode> __deadRoles;   //死亡角色记录
        /// <summary>
        /// Indexed by player index, the position in mainLogic.warPlayerIndices, not by role index.
        /// </summary>
        private int[] __playersScoreData;               //玩家个人的分数
        private BossLogic __bossLogic;                  //boss逻辑
        private FlowerLogic __flowerLogic;              //棒球逻辑
        private ItemLogic __itemLogic;                  //物品逻辑
        private AddRoleItemRefreshLogic __refreshLogic; //角色加成buff量刷新
        /// <summary>
        /// Set once, when the match time passes scoreMultiPassSecond; from then on every score
        /// getter multiplies by scoreMulti.
        /// </summary>
        private bool __isDoubleScore;                   //是否是双倍积分状态
        /// <summary>
        /// Row indices, not ids: OnStartGame converts the configured ids through the terrain item
        /// table so item creation can use them directly.
        /// </summary>
        private int __addHPItemConfigIndex;             //战斗力道具配置在表里的下标
        private int __bigAddHPItemConfigIndex;          //一波流道具配置在表里的下标
        private int __addRoleItemConfigIndex;           //角色加状态道具配置在表里的下标
        /// <summary>
        /// Created by FlowerLogic's constructor rather than by this class.
        /// </summary>
        private FlowerManager __flowerManager;          //投球结界管理器
        /// <summary>
        /// Keeps the end-of-match warning in OnEndRoleRun to a single dispatch per match.
        /// </summary>
        private bool isHintGameEnd = false;             //游戏是否提前提示
        private TranslatePoint[] __points;              //传送点数组
        private GrassAreaManager __grassAreaManager;    //草地管理


        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="modeData"></param>
        public BossGameMode(ModeData modeData)
            : base(modeData)
        {
            // Loaded in the constructor so bossConfig is ready before any start position is
            // requested and before OnStartGame runs.
            bossConfig = UnityEngine.Resources.Load<BossConfig>(modeConfig.configPrefab);
        }

        protected override Vector3 GetInitPlayerPosition(int camp, int index)
        {
            // startPosition holds camp 0's slots in its first half and camp 1's in the second;
            // with 6 entries half is 3, so camp 1, index 2 maps to slot 5.
            int halfNumber = bossConfig.startPosition.Length >> 1;
            return bossConfig.startPosition[camp * halfNumber + index];
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        public override void OnStartGame()
        {
            base.OnStartGame();

            // The configured item ids are turned into table row indices once here, so later item
            // creation needs no lookup.
            __addHPItemConfigIndex = Table.GameTableManager.instance.
                GetTable<Table.SkillTerrainItemTable>().indexMap[bossConfig.addHPItemId];
            __bigAddHPItemConfigIndex = Table.GameTableManager.instance.
                GetTable<Table.SkillTerrainItemTable>().indexMap[bossConfig.bigAddHPItemId];
            __addRoleItemConfigIndex = Table.GameTableManager.instance.
                GetTable<Table.SkillTerrainItemTable>().indexMap[bossConfig.addRoleItemId];

            int playerCount = mainLogic.warPlayerIndices.Length;

            // One slot per player, in the same order as mainLogic.warPlayerIndices.
            __playersScoreData = new int[playerCount];
            isHintGameEnd = false;
            __deadRoles = new LinkedList<DeadRoleNode>();
            // The score array must exist before FlowerLogic is built, because its constructor
            // sizes its counters from teamScore.Length.
            __teamScore = new int[2];

            __bossLogic = new BossLogic(this);
            __flowerLogic = new FlowerLogic(this);
            __itemLogic = new ItemLogic(this);
            __refreshLogic = new AddRoleItemRefreshLogic(this);

            // Starts the countdown to the first flower-zone wave; the multiply converts the config
            // value to the float StartCheck takes.
            __flowerLogic.StartCheck(bossConfig.startFlowerRefreshTime * 1f);
            // Creates the boss role now, dead and hidden in the non-aligned camp, so each later
            // summon only revives this same role.
            __bossLogic.LoadBoss();
            __isDoubleScore = false;

            // playerCount is reused here as the teleport point count.
            playerCount = bossConfig.translatePointConfigs.Length;
            __points = new TranslatePoint[playerCount];
            TranslatePoint point;
            // Every point is given this same dictionary, and the loop adds each point under its
            // config id, so after the loop it holds all points; a repeated id makes Dictionary.Add
            // throw.
            Dictionary<int, TranslatePoint> dict = new Dictionary<int, TranslatePoint>();
            for (int i = 0; i < playerCount; ++i)
            {
                point = __points[i] = new TranslatePoint(bossConfig.translatePointConfigs[i],
                    mainLogic, dict, bossConfig.translateActionBuffId);
                dict.Add(bossConfig.translatePointConfigs[i].id, point);
            }

            // Grass areas come from the scene's grass group tables and use grassSneakBuffId.
            __grassAreaManager = new GrassAreaManager(mainLogic.warScene.grassGroupConfigTables,
                bossConfig.grassSneakBuffId, mainLogic);

            // Must come after FlowerLogic's construction, because it writes the flower score into
            // flowerManager.
            UpdateShowScore();
            playerCount = mainLogic.warPlayerIndices.Length;

            WarPlayer player;
            for (int i = 0; i < playerCount; ++i)
            {
                player = mainLogic.GetWarPlayerByIndex(i);
                // Score labels are shown only on players whose camp differs from the local
                // player's camp.
                if (player.camp != GameRoot.instance.gamePlayer.warCamp)
                {
                    player.roleActor.SetScoreActive(true);
                }
                else
                {
                    player.roleActor.SetScoreActive(false);
                }
            }

            __state = State.RUNNING;
        }

        public override Vector3 GetRelivePosition(WarRole warRole)
        {
            base.GetRelivePosition(warRole);
            //比赛中的复活点默认去玩家复活
            WarPlayer warPlayer = warRole as WarPlayer;
            int halfNumber = bossConfig.startPosition.Length >> 1;
            // Picks a random start slot inside the role's own camp half: with half = 3,
            // NextFloat(0, 2) rounds to 0, 1 or 2, which is added to camp * 3. Relive here calls
            // this only for roles queued in __deadRoles, which are all players.
            return bossConfig.startPosition[warPlayer.camp * halfNumber + Mathf.RoundToInt(mainLogic.logicRandom.NextFloat(0, halfNumber - 1))];
        }

        protected override void OnTimeEnd()
        {
            // Stops the end handler from firing a second time if the maxScore check already ended
            // the match.
            if (__state == State.END) return;
            __state = State.END;

            // The higher team score wins; equal scores report -1.
            if (__teamScore[0] > __teamScore[1])
            {
                if (gameEndHandler != null) gameEndHandler(0);
            }
            else if (__teamScore[0] < __teamScore[1])
            {
                if (gameEndHandler != null) gameEndHandler(1);
            }
            else
            {
                if (gameEndHandler != null) gameEndHandler(-1);
            }
        }

        public override void OnRoleDead(int killedRoleIndex, int roleIndex)
        {
            // Here roleIndex is the role that died, and killedRoleIndex is the role credited with
            // the kill.
            base.OnRoleDead(killedRoleIndex, roleIndex);
            //处理玩家死亡后的复活延迟和共享积分
            WarRole role = mainLogic.warRoles[roleIndex];
            WarPlayer player = role as WarPlayer;

            if (player != null)
            {
                // Queues the player for revival after playerReliveTime; OnEndRoleRun counts the
                // time down.
                DeadRoleNode node = new DeadRoleNode();
                node.currentTime = new FFloat(bossConfig.playerReliveTime);
                node.roleIndex = roleIndex;
                __deadRoles.AddLast(node);

                //击杀人物得分
                WarPlayer kill = mainLogic.warRoles[killedRoleIndex] as WarPlayer;
                // Only a killer that is a player scores; a kill by a non-player role gives no
                // points.
                if (kill != null) AddKillPlayerScore(kill.playerIndex);
            }
            else
            {
                //如果是Boss死亡
                __bossLogic.OnRoleDead(killedRoleIndex, roleIndex);
            }
        }

        protected override void ReliveFaceRole(int playerIndex)
        {
            WarPlayer player = mainLogic.GetWarPlayerByIndex(playerIndex);

            //面朝下路
            if (player.camp == 0) player.Rotate(Vector3.left);
        }

        private void Relive(int roleIndex)
        {
            WarRole role = mainLogic.warRoles[roleIndex];
            // The position comes from GetRelivePosition, so the player reappears at a random slot
            // in its own camp's start half.
            role.Relive(GetRelivePosition(role));

            WarPlayer player = role as WarPlayer;
            if (player != null) ReliveFaceRole(player.playerIndex);
        }

        /// <summary>
        /// Gives each member of a camp an equal share of a team reward as personal score only.
        /// Callers add the full amount to the team themselves, so the team total is not counted
        /// twice.
        /// </summary>
        private void AddCampPlayerAverageScore(int camp, int score)
        {
            int count = mainLogic.warPlayerIndices.Length;
            // Assumes half of all players are in each camp; integer division drops the remainder,
            // so 100 points with 6 players gives 100 / 3 = 33 each.
            score = score / (count >> 1);
            WarPlayer player;
            for (int i = 0; i < count; ++i)
            {
                player = mainLogic.GetWarPlayerByIndex(i);
                if (player.camp == camp) AddPlayerTeamScore(i, score, false);
            }
        }

        /// <summary>
        /// 增加创建Boss的得分
        /// </summary>
        /// <param name="camp"></param>
        private void AddCreateBossScore(int camp)
        {
            int addScore = bossConfig.createBossAddScore;

            // For example, createBossAddScore 50 with scoreMulti 2 gives the team 100, and with 6
            // players each member of the summoning camp gets 33.
            if (__isDoubleScore) addScore = Mathf.RoundToInt(addScore * bossConfig.scoreMulti);
            AddTeamScore(camp, addScore);
            AddCampPlayerAverageScore(camp, addScore);
        }

        /// <summary>
        /// 击杀玩家增加玩家的分数
        /// </summary>
        private void AddKillPlayerScore(int playerIndex)
        {
            int addScore = GetKillPlayerScore();
            AddPlayerTeamScore(playerIndex, addScore);
        }

        /// <summary>
        /// 得到击杀玩家分数
        /// </summary>
        /// <returns></returns>
        private int GetKillPlayerScore()
        {
            int addScore = bossConfig.killPlayerAddScore;
            // The bonus applies while the boss is RELIVING or NORMAL, and is added before the
            // multiplier: base 10 plus bonus 5 with scoreMulti 2 gives 30.
            if (__bossLogic.currentState != BossLogic.State.DEAD) addScore += bossConfig.createBossKillPlayerExternalScore;
            if (__isDoubleScore) addScore = Mathf.RoundToInt(addScore * bossConfig.scoreMulti);
            return addScore;
        }

        /// <summary>
        /// 占领结界增加分数
        /// </summary>
        /// <param name="camp"></param>
        private void AddOccupyFlowerScore(int camp)
        {
            // The team gets the full capture score and each capturing-camp player gets an equal
            // share, as with the boss summon.
            int addScore = GetOccupyFlowerScore();
            AddTeamScore(camp, addScore);
            AddCampPlayerAverageScore(camp, addScore);
        }

        /// <summary>
        /// 得到击杀结界得分
        /// </summary>
        /// <returns></returns>
        private int GetOccupyFlowerScore()
        {
            int addScore = bossConfig.occupyFlowerAddScore;
            if (__isDoubleScore) addScore = Mathf.RoundToInt(addScore * bossConfig.scoreMulti);
            return addScore;
        }

        /// <summary>
        /// 为指定的队伍增加积分
        /// </summary>
        /// <param name="camp"></param>
        /// <param name="addScore"></param>
        private void AddTeamScore(int camp, int addScore)
        {
            // camp must be 0 or 1; the handler receives the new total, not the increment.
            __teamScore[camp] += addScore;
            if (teamScoreChangedHandler != null) teamScoreChangedHandler(camp, __teamScore[camp]);
        }

        /// <summary>
        /// 为个人和团队同时增加积分
        /// </summary>
        /// <param name="playerIndex"></param>
        /// <param name="addScore"></param>
        /// <param name="isAddTeamScore"></param>
        private void AddPlayerTeamScore(int playerIndex, int addScore, bool isAddTeamScore = true)
        {
            // The camp is found from the player's role index, because playerIndex only indexes the
            // player arrays.
            int camp = mainLogic.GetRoleCamp(mainLogic.warPlayerIndices[playerIndex]);
            __playersScoreData[playerIndex] += addScore;
            if (playerScoreChangedHandler != null) playerScoreChangedHandler(playerIndex, __playersScoreData[playerIndex]);
            // isAddTeamScore is false when the caller has already added the team share, as
            // AddCampPlayerAverageScore does.
            if (isAddTeamScore) AddTeamScore(camp, addScore);
        }

        /// <summary>
        /// 更新向玩家现实的分数信息
        /// </summary>
        public void UpdateShowScore()
        {
            // Every label shows the current kill value, with any boss bonus and multiplier. The
            // values are snapshots, refreshed in this class only at start and when doubling
            // begins.
            int showScore = GetKillPlayerScore();
            int flowerOccScore = GetOccupyFlowerScore();
            flowerManager.SetScore(flowerOccScore);
            WarPlayer player;
            int playerCount = mainLogic.warPlayerIndices.Length;

            for (int i = 0; i < playerCount; ++i)
            {
                player = mainLogic.GetWarPlayerByIndex(i);
                player.roleActor.SetScore(showScore);
            }
        }

        public override void OnBeginRoleRun(FFloat elapse)
        {
            base.OnBeginRoleRun(elapse);

            // The sub-logics advance only while RUNNING; after END no items, flowers, boss
            // actions, teleports or grass updates run.
            switch (__state)
            {
                case State.RUNNING:
                    if (__flowerLogic != null) __flowerLogic.Run(elapse);
                    if (__bossLogic != null) __bossLogic.Run(elapse);
                    if (__refreshLogic != null) __refreshLogic.Run(elapse);
                    if (__itemLogic != null) __itemLogic.Run(elapse);

                    int count = __points.Length;
                    for (int i = 0; i < count; ++i) __points[i].Run(elapse);
                    if (__grassAreaManager != null) __grassAreaManager.Run(elapse);
                    break;

                case State.END:

                    break;
            }
        }

        public override void OnEndRoleRun(FFloat elapse)
        {
            base.OnEndRoleRun(elapse);

            // Fires once, when __timeLast reaches 30 less than __totalTime, whatever the state.
            // Camp 0 is named only when it strictly leads; otherwise 1 is passed.
            if (__timeLast >= __totalTime - 30 && !isHintGameEnd)//只有自动游戏结束，倒数提示30s才生效
            {
                isHintGameEnd = true;

                if (forthcomingGameEndHandler != null)
                {
                    forthcomingGameEndHandler(__teamScore[0] > __teamScore[1] ? 0 : 1);
                }
            }

            switch (__state)
            {
                case State.RUNNING:
                    //处理玩家复活剩余时间
                    LinkedListNode<DeadRoleNode> node = __deadRoles.First;
                    DeadRoleNode deadRole;
                    while (node != null)
                    {
                        deadRole = node.Value;
                        deadRole.currentTime -= elapse;
                        if (deadRole.currentTime <= 0)
                        {
                            if (deadRoleElapseHandler != null) deadRoleElapseHandler(deadRole.roleIndex, new FFloat(0));
                            Relive(deadRole.roleIndex);
                            // Next is read before Remove because LinkedList detaches the removed
                            // node, which leaves its Next null.
                            LinkedListNode<DeadRoleNode> nextNode = node.Next;
                            __deadRoles.Remove(node);
                            node = nextNode;
                        }
                        else
                        {
                            // Waiting players report their remaining time every frame; finished
                            // ones report zero just before they revive.
                            if (deadRoleElapseHandler != null) deadRoleElapseHandler(deadRole.roleIndex, deadRole.currentTime);
                            node = node.Next;
                        }
                    }

                    //判断加倍
                    if (!__isDoubleScore)
                    {
                        // A one-way switch that is never cleared; UpdateShowScore then refreshes
                        // the labels to the multiplied values.
                        if (currentTime >= bossConfig.scoreMultiPassSecond)
                        {
                            __isDoubleScore = true;
                            UpdateShowScore();
                            if (scoreExternalTimeHandler != null) scoreExternalTimeHandler();
                        }
                    }

                    //判断达到胜利
                    if (__teamScore[0] >= bossConfig.maxScore)
                    {
                        // Camp 0 is checked first, so if both camps pass maxScore in the same
                        // frame, camp 0 wins; END stops further checks.
                        __state = State.END;
                        if (gameEndHandler != null) gameEndHandler(0);
                    }
                    else if (__teamScore[1] >= bossConfig.maxScore)
                    {
                        __state = State.END;
                        if (gameEndHandler != null) gameEndHandler(1);
                    }

                    break;

                case State.END:

                    break;
            }
        }

        /// <summary>
        /// 游戏模式状态
        /// </summary>
        public enum State
        {
            RUNNING = 0,        //正在进行比赛
            END = 1             //游戏结束状态
        }

        /// <summary>
        /// 角色加成道具刷新逻辑
        /// </summary>
        public class AddRoleItemRefreshLogic
        {
            /// <summary>
            /// 技能组节点
            /// </summary>
            public class SkillGroupNode
            {
                /// <summary>
                /// Group ids for camp 0 and camp 1 taken from the same position in their
                /// teamSkillGroupIdArray, so each pair stays together through the shuffle.
                /// </summary>
                public int camp0GroupId;
                public int camp1GroupId;

                public SkillGroupNode() { }

                /// <summary>
                /// 重置
                /// </summary>
                public void Reset()
                {
                    camp0GroupId = -1;
                    camp1GroupId = -1;
                }

                /// <summary>
                /// 重置
                /// </summary>
                /// <param name="camp0GroupId"></param>
                /// <param name="camp1GroupId"></param>
                public void SetGroupId(int camp0GroupId, int camp1GroupId)
                {
                    this.camp0GroupId = camp0GroupId;
                    this.camp1GroupId = camp1GroupId;
                }
            }

            /// <summary>
            /// 节点
            /// </summary>
            public class Node
            {
                /// <summary>
                /// Cooldown until this spawn point creates its next item: -1 while its item exists
                /// or before the first wave, and positive only after the item is removed.
                /// </summary>
                public FFloat currentCDTime;
                private AddRoleItemRefreshLogic __owner;

                /// <summary>
                /// 构造方法
                /// </summary>
                public Node(AddRoleItemRefreshLogic owner)
                {
                    __owner = owner;
                }

                /// <summary>
                /// 创建技能道具
                /// </summary>
                /// <param name="position"></param>
                public void Create(int camp0GroupId, int camp1GroupId, Vector3 position)
                {
                    AddRoleItemAttackor attackor = __owner.__ownerLogic.mainLogic.skillManager.
                        CreateSkillTerrainAttackor(__owner.__ownerLogic.__addRoleItemConfigIndex, -1, -1) as AddRoleItemAttackor;

                    attackor.SetGroupId(camp0GroupId, camp1GroupId);
                    // Subscribing to removal is what restarts this node's cooldown; without it the
                    // point would never spawn again.
                    attackor.itemRemoveHandler += new TerrainItemAttackor.OnTerrainItemHandler(OnRemoved);
                    attackor.position = position;
                    __owner.__ownerLogic.mainLogic.skillManager.AddSkillNode(attackor);
                    // -1 parks the node, so Run skips it until OnRemoved sets a positive cooldown.
                    currentCDTime = new FFloat(-1);
                }

                private void OnRemoved()
                {
                    // Removal starts the respawn countdown at addRoleItemRefreshTime.
                    currentCDTime = new FFloat(__owner.__ownerLogic.bossConfig.addRoleItemRefreshTime);
                }
            }

            /// <summary>
            /// Next position to hand out from __skillGroupList; reaching the end triggers a
            /// reshuffle.
            /// </summary>
            private int __currentIndex;
            private SkillGroupNode[] __skillGroupList;
            private Node[] __refreshNodes;
            private FFloat __currentTime;
            private BossGameMode __ownerLogic;
            
            /// <summary>
            /// 构造方法
            /// </summary>
            /// <param name="ownerLogic"></param>
            public AddRoleItemRefreshLogic(BossGameMode ownerLogic)
            {
                __ownerLogic = ownerLogic;
                // Delay before the first wave; when it runs out, Run sets it to -1 and switches to
                // per-node cooldowns.
                __currentTime = new FFloat(__ownerLogic.bossConfig.addRoleItemStartRefreshTime);
                __currentIndex = 0;
                // The queue length comes from camp 0's group array; camp 1's array must be at
                // least as long, because RefreshSkillQueue reads it at the same indices.
                __skillGroupList = new SkillGroupNode[__ownerLogic.modeData.teamCamps[0].teamSkillGroupIdArray.Length];
                int i;
                int len = __skillGroupList.Length;
                for (i = 0; i < len; ++i) __skillGroupList[i] = new SkillGroupNode();
                RefreshSkillQueue();
                
                len = __ownerLogic.bossConfig.addRoleItemPositions.Length;
                __refreshNodes = new Node[len];
                for (i = 0; i < len; ++i)
                {
                    __refreshNodes[i] = new Node(this);
                }
            }

            /// <summary>
            /// 出队遍历
            /// </summary>
            /// <returns></returns>
            private SkillGroupNode GetSkillGroupNodeFromQueue()
            {
                // Each pass hands out every pair once before reshuffling: 4 pairs give 4 spawns,
                // then a new order.
                if (__currentIndex == __skillGroupList.Length)
                {
                    RefreshSkillQueue();
                    __currentIndex = 0;
                }

                SkillGroupNode result = __skillGroupList[__currentIndex];
                ++__currentIndex;
                return result;
            }

            /// <summary>
            /// 刷新技能队列
            /// </summary>
            private void RefreshSkillQueue()
            {
                int i;
                int len = __skillGroupList.Length;
                for (i = 0; i < len; ++i)
                {
                    // Every refresh reloads the pairs from the mode data, so each shuffle starts
                    // from the same base order.
                    __skillGroupList[i].SetGroupId(
                        __ownerLogic.modeData.teamCamps[0].teamSkillGroupIdArray[i],
                        __ownerLogic.modeData.teamCamps[1].teamSkillGroupIdArray[i]
                    );
                }
                //打乱队列组(逻辑随机数洗牌, 各端一致)
                for (i = len - 1; i > 0; --i)
                {
                    // Fisher-Yates swap step; the modulo folds a result of exactly i + 1 back to
                    // 0, which keeps j within 0..i.
                    int j = (int)__ownerLogic.mainLogic.logicRandom.NextFloat(0, i + 1) % (i + 1);
                    SkillGroupNode temp = __skillGroupList[i];
                    __skillGroupList[i] = __skillGroupList[j];
                    __skillGroupList[j] = temp;
                }
                __currentIndex = 0;
            }

            /// <summary>
            /// 运行
            /// </summary>
            /// <param name="elapse"></param>
            public void Run(FFloat elapse)
            {
                int i;
                int len = __refreshNodes.Length;
                Node refreshNode;
                SkillGroupNode skillGroupNode;
                // Before the first wave only this shared delay counts down; after it,
                // __currentTime stays -1 and the else branch handles each node.
                if (__currentTime > 0)
                {
                    __currentTime -= elapse;
                    if (__currentTime <= 0)
                    {
                        // On the first wave every position spawns together, and each takes the
                        // next pair from the queue in position order.
                        __currentTime = new FFloat(-1);
                        for (i = 0; i < len; ++i)
                        {
                            refreshNode = __refreshNodes[i];
                            refreshNode.currentCDTime = new FFloat(-1);
                            skillGroupNode = GetSkillGroupNodeFromQueue();
                            refreshNode.Create(skillGroupNode.camp0GroupId, skillGroupNode.camp1GroupId, __ownerLogic.bossConfig.addRoleItemPositions[i]);
                        }
                    }
                }
                else
                {
                    for (i = 0; i < len; ++i)
                    {
                        refreshNode = __refreshNodes[i];
                        // Nodes at -1 hold a live item and are skipped until its removal sets a
                        // cooldown.
                        if (refreshNode.currentCDTime > 0)
                        {
                            refreshNode.currentCDTime -= elapse;
                            if (refreshNode.currentCDTime <= 0)
                            {
                                refreshNode.currentCDTime = new FFloat(-1);
                                skillGroupNode = GetSkillGroupNodeFromQueue();
                                refreshNode.Create(skillGroupNode.camp0GroupId,
                                    skillGroupNode.camp1GroupId,
                                    __ownerLogic.bossConfig.addRoleItemPositions[i]);
                            }
                        }
                    }
                }
            }
        }
    }
}
