/*
 * Only OnTimeEnd deals damage, after the base time-end logic, so value [0] hits once, from the
 * source role, when the buff expires.
 */
namespace War.BuffScript
{
    /// <summary>
    /// 静音伤害：持续期间没有动静，正常结束时受到来源角色的伤害（被移除则没有伤害）
    /// </summary>
    public class SilentDamageScript : BuffScriptLogic
    {
        public const int DAMAGE_INDEX = 0;

        protected override void OnTimeEnd()
        {
            base.OnTimeEnd();
            __mainLogic.logicActionManager.OnSubHP(__bindRole.index, __bindLogic.sourceRoleIndex, __currentScriptValues[DAMAGE_INDEX].nValue);
        }
    }
}
