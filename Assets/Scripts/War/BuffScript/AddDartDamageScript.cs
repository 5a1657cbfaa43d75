/*
 * Raises the bound role's extra dart attack by value [0] at start and lowers it by the same amount
 * at end.
 */
namespace War.BuffScript
{
    /// <summary>
    /// 天赋 增加飞镖伤害
    /// </summary>
    public class AddDartDamageScript : BuffScriptLogic
    {
        public const int ADD_DART_ATTACK_INDEX = 0;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __bindRole.additionDartAttack += __currentScriptValues[ADD_DART_ATTACK_INDEX].nValue;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.additionDartAttack -= __currentScriptValues[ADD_DART_ATTACK_INDEX].nValue;
        }

        /// <summary>
        /// A time-out goes straight to OnEnd, so the bonus is removed whether the buff expires or
        /// is ended.
        /// </summary>
        protected override void OnTimeEnd()
        {
            OnEnd();
        }
    }
}
