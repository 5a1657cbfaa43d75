/*
 * Heals the bound role by value [0] every [1] seconds while the buff runs.
 */
using Utils;

namespace War.BuffScript
{
    /// <summary>
    /// 加血：每隔一段时间（开始时第一次）加血
    /// </summary>
    public class AddHPScript : BuffScriptLogic
    {
        public const int ADD_HP_INDEX = 0;
        public const int TICK_TIME_INDEX = 1;

        private FFloat __tickTime;

        protected override void OnRun(FFloat elapse)
        {
            base.OnRun(elapse);
            __tickTime -= elapse;
            if (__tickTime > 0) return;
            // Adds the interval instead of resetting it, so leftover time carries over. With a
            // 1-second tick and a timer at -0.2, the next heal comes 0.8 seconds later.
            __tickTime += __currentScriptValues[TICK_TIME_INDEX].fValue;
            __mainLogic.logicActionManager.AddHP(__bindRole.index, __currentScriptValues[ADD_HP_INDEX].nValue);
        }
    }
}
