/*
 * Listens for kill events. Each kill made by the bound role, or assisted by its player, adds one
 * stack of crit percent, up to a set number of stacks. When the buff ends, all stacks are removed
 * together.
 */
using System.Collections.Generic;
using Utils;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 击杀玩家角色暴击率上升
    /// </summary>
    public class KillPlayerCritPercentScript : BuffScriptLogic
    {
        public const int ADD_CRIT_PERCENT_INDEX = 0;
        public const int MAX_ADD_LAYER_INDEX = 1;

        int __currentLayerCount;
        /// <summary>
        /// Stays -1 for roles that are not WarPlayer, so for them only direct kills count and
        /// assists don't.
        /// </summary>
        int __playerIndex;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __currentLayerCount = 0;
            __playerIndex = -1;

            if (__bindRole is WarPlayer)
                __playerIndex = (__bindRole as WarPlayer).playerIndex;

            __mainLogic.warGameMode.killSystem.killRoleCompleteHandler += OnKillPlayer;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __mainLogic.warGameMode.killSystem.killRoleCompleteHandler -= OnKillPlayer;
            // Removes all stacks in one subtraction. Example: 0.05 per stack times 3 stacks takes
            // 0.15 off.
            __bindRole.additionCritPercent -= __currentScriptValues[ADD_CRIT_PERCENT_INDEX].fValue * __currentLayerCount;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }

        void OnKillPlayer(int killRoleIndex, int deadPlayerIndex, List<int> assisPlayerIndices)
        {
            // Matches a direct kill by role index, or an assist by player index; once the stack
            // count reaches the maximum, further kills add nothing.
            if ((killRoleIndex == __bindRole.index || assisPlayerIndices.Contains(__playerIndex))
                 && __currentLayerCount < __currentScriptValues[MAX_ADD_LAYER_INDEX].nValue)
            {
                __bindRole.additionCritPercent += __currentScriptValues[ADD_CRIT_PERCENT_INDEX].fValue;
                __currentLayerCount++;
            }
        }
    }
}
