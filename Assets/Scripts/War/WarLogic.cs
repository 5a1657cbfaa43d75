/*
 * Lockstep battle simulation that owns the roles, buffs, skill objects, robots and game mode, and
 * advances them one fixed step per Run. Setup goes: constructor, then roles and players pushed
 * through __AddRole, then StartGame. Each Run updates robots, the mode, every role in index order,
 * buffs and skills, then raises the frame handlers. Other code reaches roles through warRoles by
 * role index, and players through warPlayerIndices. hashValue condenses frame count, health and
 * positions into one number for comparing clients.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;
using War.Actor;
using War.GameMode;
using War.Robort;

namespace War
{
    /// <summary>
    /// 战斗逻辑（帧同步）：持有角色、buff、技能物件和玩法，每收到一帧运行一次
    /// </summary>
    public class WarLogic
    {
        /// <summary>
        /// 逻辑帧事件
        /// </summary>
        public delegate void OnLogicFrame(FFloat elapse);

        /// <summary>
        /// 击杀玩家（击杀者角色下标、死亡玩家下标、助攻玩家下标）
        /// </summary>
        public delegate void OnKillWarPlayer(int killRoleIndex, int deadPlayerIndex, List<int> assisPlayerIndices);

        /// <summary>
        /// 一帧的逻辑全部结束
        /// </summary>
        public OnLogicFrame endFrameHandler;

        /// <summary>
        /// 一帧的角色逻辑结束
        /// </summary>
        public OnLogicFrame roleEndFrameHandler;

        /// <summary>
        /// 玩家被击杀
        /// </summary>
        public OnKillWarPlayer killWarPlayerHandler;

        /// <summary>
        /// 普攻（飞镖）是否造成伤害
        /// </summary>
        public bool isCommonAttackDamage = true;

        private List<WarRole> __warRoles;
        private int[] __warPlayerIndices;

        /// <summary>
        /// 全部角色（角色下标索引）
        /// </summary>
        public List<WarRole> warRoles
        {
            get { return __warRoles; }
        }

        /// <summary>
        /// 玩家下标 -> 角色下标
        /// </summary>
        public int[] warPlayerIndices
        {
            get { return __warPlayerIndices; }
        }

        /// <summary>
        /// 每个逻辑帧的时长
        /// </summary>
        public FFloat logicElapase { get; private set; }

        /// <summary>
        /// 逻辑随机数（服务器种子）
        /// </summary>
        public LogicRandom logicRandom { get; private set; }

        public WarGameMode warGameMode { get; private set; }
        public WarScene warScene { get; private set; }
        public IActorFactory actorFactory { get; private set; }
        public LogicActionManager logicActionManager { get; private set; }
        public BufferManager bufferManager { get; private set; }
        public SkillAttackorManager skillManager { get; private set; }

        /// <summary>
        /// 机器人（UserInfo.robort 的玩家）
        /// </summary>
        public RobortManager robortManager { get; private set; }

        /// <summary>
        /// 已运行的逻辑帧数
        /// </summary>
        public int frameCount { get; private set; }

        /// <summary>
        /// 构造战斗逻辑
        /// </summary>
        /// <param name="gameMode">玩法</param>
        /// <param name="randomSeed">服务器下发的随机种子</param>
        /// <param name="actorFactory">表现工厂</param>
        /// <param name="warScene">战斗场景</param>
        public WarLogic(WarGameMode gameMode, uint randomSeed, IActorFactory actorFactory, WarScene warScene)
        {
            warGameMode = gameMode;
            // Links the mode back to this logic before anything else runs, so mode callbacks can
            // reach it.
            gameMode.mainLogic = this;
            this.actorFactory = actorFactory;
            this.warScene = warScene;
            // Every frame uses this same fixed step from the constant table instead of real
            // elapsed time.
            logicElapase = new FFloat(GameRoot.instance.constantDefine.logicElapse);
            // Seeded from the server value so every client draws the same sequence.
            logicRandom = new LogicRandom(randomSeed);
            __warRoles = new List<WarRole>();
            // One slot per user in the mode data. A slot is valid only after PushWarPlayer fills
            // it.
            __warPlayerIndices = new int[gameMode.modeData.totalUserInfo.Length];
            logicActionManager = new LogicActionManager(this);
            bufferManager = new BufferManager(this);
            skillManager = new SkillAttackorManager(this);
            robortManager = new RobortManager(this);
        }

        /// <summary>
        /// 开始比赛：玩法放入玩家并开始，机器人玩家交给机器人控制
        /// </summary>
        public void StartGame()
        {
            warGameMode.OnStartGame();
            WarGameMode.UserInfo[] users = warGameMode.modeData.totalUserInfo;
            for (int i = 0; i < users.Length; ++i)
            {
                // Robots are keyed by their position i in totalUserInfo.
                if (users[i].robort) robortManager.AddRobort(RobortManager.RobertType.SIMPLE, i, null);
            }
        }

        /// <summary>
        /// 给每个玩家发开局的天赋点（客户端在任务开始统计之后调用，天赋点任务要数到）
        /// </summary>
        public void InitTalents()
        {
            // Every player index must already have been pushed, since each one is looked up
            // through GetWarPlayerByIndex.
            for (int i = 0; i < __warPlayerIndices.Length; ++i) GetWarPlayerByIndex(i).InitTalents();
        }

        /// <summary>
        /// 放入一个角色
        /// </summary>
        /// <returns>角色下标</returns>
        public int PushWarRole(int configIndex, int level, int camp)
        {
            // The object name uses the index the role is about to receive.
            return __AddRole(new GameObject("WarRole" + __warRoles.Count).AddComponent<WarRole>(), configIndex, level, camp);
        }

        /// <summary>
        /// 放入一个玩家
        /// </summary>
        /// <returns>角色下标</returns>
        public int PushWarPlayer(int playerIndex, int configIndex, int level, int camp)
        {
            WarPlayer player = new GameObject("WarRole" + __warRoles.Count).AddComponent<WarPlayer>();
            player.playerIndex = playerIndex;
            // Records which role index belongs to this player index.
            __warPlayerIndices[playerIndex] = __AddRole(player, configIndex, level, camp);
            return player.index;
        }

        private int __AddRole(WarRole role, int configIndex, int level, int camp)
        {
            // The role's index is the list count before the Add, so it always equals the role's
            // position in __warRoles.
            role.Init(this, __warRoles.Count, configIndex, level, camp);
            __warRoles.Add(role);
            role.roleActor = actorFactory.CreateRoleActor(this, role);
            role.roleActor.Reset(configIndex);
            role.PlayDefault();
            // The skill bag is built last, once the role is in __warRoles and has its actor, so
            // code that looks the role up by index, as SkillScriptLogic.OnBind does, can find it.
            role.skillBag = new SkillBag(this, role);
            role.skillBag.AddRoleSkills();
            return role.index;
        }

        public WarPlayer GetWarPlayerByIndex(int playerIndex)
        {
            // The as cast yields null if that role is not a WarPlayer.
            return __warRoles[__warPlayerIndices[playerIndex]] as WarPlayer;
        }

        public int GetRoleCamp(int roleIndex)
        {
            return __warRoles[roleIndex].camp;
        }

        /// <summary>
        /// 角色被击杀（血量降到0）
        /// </summary>
        /// <param name="killRoleIndex">击杀者（-1 无）</param>
        /// <param name="deadRoleIndex">死亡角色</param>
        public void KillRole(int killRoleIndex, int deadRoleIndex)
        {
            WarRole role = __warRoles[deadRoleIndex];
            // A role that is already dead is ignored, so several lethal hits in one frame report
            // only one death to the mode.
            if (role.isDead) return;
            role.OnDead();
            warGameMode.OnRoleDead(killRoleIndex, deadRoleIndex);
        }

        /// <summary>
        /// 运行一个逻辑帧（机器人先像玩家的帧输入一样操作）
        /// </summary>
        public void Run()
        {
            FFloat elapse = logicElapase;
            // Robots act first, so their input is in place before the roles run, like a player's
            // frame input.
            robortManager.Run(elapse);
            warGameMode.OnBeginRoleRun(elapse);
            // Roles run in index order. The order of these steps is part of the simulation, so
            // every client must keep it to stay in sync.
            for (int i = 0; i < __warRoles.Count; ++i) __warRoles[i].Run(elapse);
            bufferManager.Run(elapse);
            skillManager.Run(elapse);
            warGameMode.OnEndRoleRun(elapse);
            ++frameCount;
            // Role-end listeners always run before end-of-frame listeners, and both run after
            // frameCount has advanced.
            if (roleEndFrameHandler != null) roleEndFrameHandler(elapse);
            if (endFrameHandler != null) endFrameHandler(elapse);
        }

        /// <summary>
        /// 世界状态的哈希（各端比对是否同步）
        /// </summary>
        public int hashValue
        {
            get
            {
                unchecked
                {
                    // unchecked makes the multiply-add wrap on overflow even under checked
                    // compilation. The hash is seeded with frameCount and mixes each role's
                    // health, x and z in index order; height is left out. With frameCount 10 and
                    // one role at 100 health, the first step gives 10*31+100 = 410.
                    int hash = frameCount;
                    for (int i = 0; i < __warRoles.Count; ++i)
                    {
                        WarRole role = __warRoles[i];
                        Vector3 position = role.GetPosition();
                        hash = hash * 31 + role.hp;
                        hash = hash * 31 + position.x.GetHashCode();
                        hash = hash * 31 + position.z.GetHashCode();
                    }
                    return hash;
                }
            }
        }

        /// <summary>
        /// 销毁战斗
        /// </summary>
        public void Destroy()
        {
            // The managers are destroyed first, then each role, and the list is emptied so role
            // indices no longer resolve.
            bufferManager.Destroy();
            skillManager.Destroy();
            robortManager.Destroy();
            for (int i = 0; i < __warRoles.Count; ++i) __warRoles[i].Destroy();
            __warRoles.Clear();
        }
    }
}
