/*
 * Lowers the bound role's speed percent by value [0] at start and restores it by the same amount
 * at end.
 */
namespace War.BuffScript
{
    /// <summary>
    /// 减角色速度
    /// </summary>
    public class SubRoleSpeedScript : BuffScriptLogic
    {
        public const int SUB_SPEED_VALUE_INDEX = 0;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __bindRole.additionSpeedPercent -= __currentScriptValues[SUB_SPEED_VALUE_INDEX].fValue;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.additionSpeedPercent += __currentScriptValues[SUB_SPEED_VALUE_INDEX].fValue;
        }

        /// <summary>
        /// A time-out goes through OnEnd, so the speed is restored whether the buff expires or is
        /// ended.
        /// </summary>
        protected override void OnTimeEnd()
        {
            OnEnd();
        }
    }
}
