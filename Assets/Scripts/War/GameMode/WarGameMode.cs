/*
 * Base class for a match's rules. It keeps the match data, looks up the mode's table row, owns the
 * KillSystem and tracks elapsed time. mainLogic must be assigned before OnStartGame, which pushes
 * every user into the logic by player index and places each team member at a spawn point that the
 * subclass supplies. OnEndRoleRun advances the clock each frame and calls OnTimeEnd once.
 * Subclasses override the virtual hooks to add their own rules.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace War.GameMode
{
    /// <summary>
    /// 玩法基类：放入玩家、比赛计时，各玩法重写规则
    /// </summary>
    public abstract class WarGameMode
    {
        /// <summary>
        /// 一局比赛的数据
        /// </summary>
        public class ModeData
        {
            public int configIndex;                 //WarModeTable 下标
            public TeamInfo[] teamCamps;            //两个队伍
            public UserInfo[] totalUserInfo;        //全部玩家（玩家下标索引）
            public int playerOldLv;
            public int playerOldExp;
        }

        /// <summary>
        /// 队伍
        /// </summary>
        public class TeamInfo
        {
            public int[] teamSkillGroupIdArray;     //每个成员的两个技能组
            public int[] teamPlayerIndices;         //成员 -> 玩家下标
        }

        /// <summary>
        /// 玩家
        /// </summary>
        public class UserInfo
        {
            public int level;
            public string heroId;
            public int configIndex;                 //RoleTable 下标
            public int skinConfigIndex;             //SkinShop 下标
            public int titleLevel;
            public List<string> talentList;
            public int camp;
            public string playerId;
            public string picture;
            public string playerName;
            public string photoFrame;
            public bool robort;
            public int sid;
            public int friendType;
            public int cup;
            public int skillGroup0;
            public int skillGroup1;
            public Dictionary<int, int> skillGroupLevelMap;
        }

        /// <summary>
        /// This field counts up from zero and holds elapsed time despite its name; timeLast derives
        /// the remaining time from it.
        /// </summary>
        protected FFloat __timeLast;                //已进行的时间
        protected FFloat __totalTime;               //比赛时长
        /// <summary>
        /// This latch makes OnTimeEnd fire at most once per match.
        /// </summary>
        private bool __isTimeEnd;

        public ModeData modeData { get; private set; }
        public int configIndex { get; private set; }
        public Table.WarModeTable.Config modeConfig { get; private set; }
        /// <summary>
        /// The constructor does not set this, so it must be assigned from inside the assembly
        /// before any method that uses it.
        /// </summary>
        public WarLogic mainLogic { get; internal set; }
        public KillSystem killSystem { get; private set; }

        /// <summary>
        /// 比赛已进行的时间
        /// </summary>
        public FFloat currentTime
        {
            get { return __timeLast; }
        }

        /// <summary>
        /// 比赛剩余时间
        /// </summary>
        public FFloat timeLast
        {
            // The result goes negative once the clock passes the total, because OnEndRoleRun keeps
            // adding elapse. For example, a total of 180 and an elapsed time of 181.5 give -1.5.
            get { return __totalTime - __timeLast; }
        }

        protected WarGameMode(ModeData modeData)
        {
            this.modeData = modeData;
            configIndex = modeData.configIndex;
            modeConfig = Table.GameTableManager.instance.GetTable<Table.WarModeTable>().configs[configIndex];
            // A gameTime of 0 or less disables the time limit in OnEndRoleRun.
            __totalTime = new FFloat(modeConfig.gameTime);
            // The KillSystem is created last because it sizes itself from modeData.totalUserInfo
            // through this object.
            killSystem = new KillSystem(this);
        }

        /// <summary>
        /// 开始比赛：按玩家下标放入玩家，站到各自的出生点
        /// </summary>
        public virtual void OnStartGame()
        {
            UserInfo[] users = modeData.totalUserInfo;
            // Player i is pushed with users[i]'s role table index, level and camp, so a player's
            // index equals its position in totalUserInfo.
            for (int i = 0; i < users.Length; ++i) mainLogic.PushWarPlayer(i, users[i].configIndex, users[i].level, users[i].camp);
            // The index into teamCamps is used as the camp number when choosing spawn points.
            for (int camp = 0; camp < modeData.teamCamps.Length; ++camp)
            {
                int[] playerIndices = modeData.teamCamps[camp].teamPlayerIndices;
                for (int i = 0; i < playerIndices.Length; ++i)
                {
                    // A member's position in teamPlayerIndices selects its spawn slot;
                    // GetRelivePosition recovers that slot with IndexOf.
                    mainLogic.GetWarPlayerByIndex(playerIndices[i]).SetPosition(GetInitPlayerPosition(camp, i));
                    ReliveFaceRole(playerIndices[i]);
                }
            }
        }

        /// <summary>
        /// 每帧角色运行前
        /// </summary>
        public virtual void OnBeginRoleRun(FFloat elapse)
        {
        }

        /// <summary>
        /// 每帧角色运行后：比赛计时，时间到时 OnTimeEnd
        /// </summary>
        public virtual void OnEndRoleRun(FFloat elapse)
        {
            __timeLast += elapse;
            // For example, with a total of 180 and steps of 0.1, OnTimeEnd fires on the frame
            // where elapsed time first reaches 180; later frames only add time.
            if (!__isTimeEnd && __totalTime > 0 && __timeLast >= __totalTime)
            {
                __isTimeEnd = true;
                OnTimeEnd();
            }
        }

        /// <summary>
        /// 阵营中第 index 个玩家的出生点
        /// </summary>
        protected abstract Vector3 GetInitPlayerPosition(int camp, int index);

        /// <summary>
        /// 复活点（默认玩家的出生点）
        /// </summary>
        public virtual Vector3 GetRelivePosition(WarRole warRole)
        {
            WarPlayer player = warRole as WarPlayer;
            // Roles that are not players revive where they currently stand.
            if (player == null) return warRole.GetPosition();
            // player.camp indexes teamCamps directly. IndexOf returns the spawn slot, or -1 for a
            // player who is not in the list.
            int index = System.Array.IndexOf(modeData.teamCamps[player.camp].teamPlayerIndices, player.playerIndex);
            return GetInitPlayerPosition(player.camp, index);
        }

        /// <summary>
        /// 比赛时间到
        /// </summary>
        protected virtual void OnTimeEnd()
        {
        }

        /// <summary>
        /// 角色死亡
        /// </summary>
        /// <param name="killedRoleIndex">击杀者角色下标（-1 无）</param>
        /// <param name="roleIndex">死亡角色下标</param>
        public virtual void OnRoleDead(int killedRoleIndex, int roleIndex)
        {
            // An override that skips this base call leaves kill statistics and kill handlers
            // untouched.
            killSystem.OnRoleDead(killedRoleIndex, roleIndex);
        }

        /// <summary>
        /// 出生和复活时的朝向
        /// </summary>
        protected virtual void ReliveFaceRole(int playerIndex)
        {
        }
    }
}
