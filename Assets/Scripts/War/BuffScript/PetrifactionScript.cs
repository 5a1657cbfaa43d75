/*
 * Adds the role state and raises the role's damage reduction by value [0] at start. At end it
 * removes the role state and lowers the reduction by the same amount.
 */
namespace War.BuffScript
{
    /// <summary>
    /// 石化：持续期间不能行动（roleState），受到的伤害减少
    /// </summary>
    public class PetrifactionScript : SetRoleStateScript
    {
        public const int DAMAGE_SUB_PERCENT_INDEX = 0;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __bindRole.damageSubPercent += __currentScriptValues[DAMAGE_SUB_PERCENT_INDEX].fValue;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.damageSubPercent -= __currentScriptValues[DAMAGE_SUB_PERCENT_INDEX].fValue;
        }
    }
}
