/*
 * Raises the bound role's additional crit percent by the buff's first script value when the buff
 * starts, and subtracts the same value when it ends or its time runs out.
 */
using Utils;


namespace War.BuffScript
{
    public class AddCritPercentScript : BuffScriptLogic
    {
        public const int CRIT_PERCENT_INDEX = 0;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __bindRole.additionCritPercent += __currentScriptValues[CRIT_PERCENT_INDEX].fValue;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.additionCritPercent -= __currentScriptValues[CRIT_PERCENT_INDEX].fValue;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }
    }
}
