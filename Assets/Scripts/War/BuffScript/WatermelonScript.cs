/*
 * Raises the bound role's additionAttack by [0] while active. For each kill or assist made in that
 * time, it fires the skill bag's watermelon handler. OnStart and OnEnd are paired: OnEnd, which
 * OnTimeEnd also reaches, subtracts the same [0] and unsubscribes from the kill system.
 */
using System.Collections.Generic;

namespace War.BuffScript
{
    /// <summary>
    /// 吃西瓜触发的buff：持续期间加攻击力，击杀或助攻时通知技能包（西瓜任务）
    /// </summary>
    public class WatermelonScript : BuffScriptLogic
    {
        public const int ADD_ATTACK_VALUE_INDEX = 0;

        int __playerIndex;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __playerIndex = __bindRole is WarPlayer ? (__bindRole as WarPlayer).playerIndex : -1;
            __bindRole.additionAttack += __currentScriptValues[ADD_ATTACK_VALUE_INDEX].nValue;
            __mainLogic.warGameMode.killSystem.killRoleCompleteHandler += OnKillPlayer;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.additionAttack -= __currentScriptValues[ADD_ATTACK_VALUE_INDEX].nValue;
            __mainLogic.warGameMode.killSystem.killRoleCompleteHandler -= OnKillPlayer;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }

        void OnKillPlayer(int killRoleIndex, int deadPlayerIndex, List<int> assisPlayerIndices)
        {
            // Fires only when a handler is attached. Roles that are not players carry -1 as their
            // player index for the assist test.
            if ((killRoleIndex == __bindRole.index || assisPlayerIndices.Contains(__playerIndex)) && __bindRole.skillBag.watermelonKillPeopleOrAssistHandler != null)
                __bindRole.skillBag.watermelonKillPeopleOrAssistHandler();
        }
    }
}
