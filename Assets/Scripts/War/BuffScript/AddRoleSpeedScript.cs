/*
 * A buff that adds a speed percentage (value 0) and a flat attack bonus (value 1) to the bound
 * role on start, and subtracts the same cloned values on end. A normal timeout routes through
 * OnEnd, so either way of ending removes the bonus exactly once.
 */
namespace War.BuffScript
{
	/// <summary>
	/// 加角色速度和攻击力
	/// </summary>
    public class AddRoleSpeedScript : BuffScriptLogic
    {
        public const int ADD_SPEED_VALUE_INDEX = 0;
        public const int ADD_ATTACK_VALUE_INDEX = 1;

		public override void OnStart(int index)
		{
			base.OnStart(index);
			__bindRole.additionSpeedPercent += __currentScriptValues[ADD_SPEED_VALUE_INDEX].fValue;//通过buffer直接修改
			__bindRole.additionAttack += __currentScriptValues[ADD_ATTACK_VALUE_INDEX].nValue;
		}

		public override void OnEnd()
		{
			__bindRole.additionSpeedPercent -= __currentScriptValues[ADD_SPEED_VALUE_INDEX].fValue;//通过buffer直接修改
			__bindRole.additionAttack -= __currentScriptValues[ADD_ATTACK_VALUE_INDEX].nValue;
		}

		protected override void OnTimeEnd()
		{
			OnEnd();
		}
    }
}
