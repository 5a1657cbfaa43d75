/*
 * Keeps per-player counts of kills, deaths, assists and kill streaks. The damage path in
 * LogicActionManager calls OnRoleHurt, which records which enemy players hurt a player during its
 * current life. WarGameMode.OnRoleDead calls OnRoleDead, which turns that record into assists,
 * credits the killer, and notifies both this class's handler and the logic's killWarPlayerHandler.
 */
using System.Collections.Generic;

namespace War.GameMode
{
    /// <summary>
    /// 击杀统计：击杀、死亡、助攻、连杀
    /// </summary>
    public class KillSystem
    {
        /// <summary>
        /// 击杀完成（击杀者角色下标、死亡玩家下标、助攻玩家下标）
        /// </summary>
        public delegate void OnKillRoleComplete(int killRoleIndex, int deadPlayerIndex, List<int> assisPlayerIndices);

        /// <summary>
        /// 玩家的统计
        /// </summary>
        public class PlayerNode
        {
            public int playerKillNum;
            public int deadNum;
            public int playerAssisNum;
            public int continuousKillNum;           //当前连杀
            public int maxContinuousKillNum;
            public List<int> hurtPlayerIndices = new List<int>();   //本条命里伤害过他的敌方玩家
        }

        public OnKillRoleComplete killRoleCompleteHandler;
        public PlayerNode[] playerNodes;
        private WarGameMode __owner;

        public KillSystem(WarGameMode owner)
        {
            __owner = owner;
            // There is one node per entry in totalUserInfo, indexed by player index.
            playerNodes = new PlayerNode[owner.modeData.totalUserInfo.Length];
            for (int i = 0; i < playerNodes.Length; ++i) playerNodes[i] = new PlayerNode();
        }

        /// <summary>
        /// 角色受到伤害（记录助攻）
        /// </summary>
        public void OnRoleHurt(int sourceRoleIndex, int targetRoleIndex)
        {
            WarPlayer source = __owner.mainLogic.warRoles[sourceRoleIndex] as WarPlayer;
            WarPlayer target = __owner.mainLogic.warRoles[targetRoleIndex] as WarPlayer;
            // Only hits between players of different camps count. Non-player roles and same-camp
            // damage are ignored.
            if (source == null || target == null || source.camp == target.camp) return;
            List<int> hurts = playerNodes[target.playerIndex].hurtPlayerIndices;
            // Each enemy is listed once per life, no matter how many hits it lands.
            if (!hurts.Contains(source.playerIndex)) hurts.Add(source.playerIndex);
        }

        /// <summary>
        /// 角色死亡：统计并通知
        /// </summary>
        public void OnRoleDead(int killRoleIndex, int deadRoleIndex)
        {
            WarLogic mainLogic = __owner.mainLogic;
            WarPlayer dead = mainLogic.warRoles[deadRoleIndex] as WarPlayer;
            // Non-player deaths are not counted and fire no handlers.
            if (dead == null) return;
            PlayerNode deadNode = playerNodes[dead.playerIndex];
            ++deadNode.deadNum;
            // Dying ends the player's own streak even when no killer is known.
            deadNode.continuousKillNum = 0;
            // A negative index means there is no killer. The death still counts, and every
            // recorded attacker becomes an assist.
            WarPlayer killer = killRoleIndex < 0 ? null : mainLogic.warRoles[killRoleIndex] as WarPlayer;
            List<int> assisPlayerIndices = new List<int>();
            for (int i = 0; i < deadNode.hurtPlayerIndices.Count; ++i)
            {
                int playerIndex = deadNode.hurtPlayerIndices[i];
                // The killer is left out of the assists. For example, with a hurt list of [2, 5]
                // and killer 5, player 2 gets one assist and player 5 gets the kill.
                if (killer != null && killer.playerIndex == playerIndex) continue;
                assisPlayerIndices.Add(playerIndex);
                ++playerNodes[playerIndex].playerAssisNum;
            }
            // The list is cleared so the next life starts with an empty assist record.
            deadNode.hurtPlayerIndices.Clear();
            if (killer != null)
            {
                PlayerNode killNode = playerNodes[killer.playerIndex];
                ++killNode.playerKillNum;
                ++killNode.continuousKillNum;
                // The best streak only ever rises; the current streak resets when this player
                // dies.
                if (killNode.continuousKillNum > killNode.maxContinuousKillNum) killNode.maxContinuousKillNum = killNode.continuousKillNum;
            }
            // killRoleIndex is a role index, while the other two arguments are player indices.
            if (killRoleCompleteHandler != null) killRoleCompleteHandler(killRoleIndex, dead.playerIndex, assisPlayerIndices);
            if (mainLogic.killWarPlayerHandler != null) mainLogic.killWarPlayerHandler(killRoleIndex, dead.playerIndex, assisPlayerIndices);
        }
    }
}
