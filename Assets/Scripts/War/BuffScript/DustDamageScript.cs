/*
 * Deals value [0] as damage from the source role to the bound role every [1] seconds. Subclasses
 * override OnTick to add effects on each hit.
 */
using Utils;

namespace War.BuffScript
{
    /// <summary>
    /// 持续伤害：每隔一段时间（开始时第一次）受到来源角色的伤害
    /// </summary>
    public class DustDamageScript : BuffScriptLogic
    {
        public const int DAMAGE_INDEX = 0;
        public const int TICK_TIME_INDEX = 1;

        private FFloat __tickTime;

        protected override void OnRun(FFloat elapse)
        {
            base.OnRun(elapse);
            __tickTime -= elapse;
            if (__tickTime > 0) return;
            // Adds the interval instead of resetting it, so leftover time carries over to the next
            // tick.
            __tickTime += __currentScriptValues[TICK_TIME_INDEX].fValue;
            OnTick();
        }

        protected virtual void OnTick()
        {
            __mainLogic.logicActionManager.OnSubHP(__bindRole.index, __bindLogic.sourceRoleIndex, __currentScriptValues[DAMAGE_INDEX].nValue);
        }
    }
}
