/*
 * On each successful dart, cuts the remaining cooldown of the bound role's hero skill by the first
 * script value, but only while that skill is on cooldown.
 */
using War.SkillScript;
using Utils;
namespace War.BuffScript.Talent
{
    /// <summary>
    /// 飞镖攻击，缩短英雄技cd
    /// </summary>
    public class DartTargetSubSkillCDScript : BuffScriptLogic
    {
        public const int SUB_CD_TIME_INDEX = 0;

        public override void OnStart(int index)
        {
            base.OnStart(index);

            __bindRole.roleDartOKHandler += OnCommonAttackOK;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.roleDartOKHandler -= OnCommonAttackOK;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }

        void OnCommonAttackOK(System.Collections.Generic.List<LogicActionManager.RoleNode> targetNodes)
        {
            SkillBag.SkillNode skillNode = __bindRole.skillBag.GetHeroSkillNode();
            // Skips the cut when the role has no hero skill or the skill is not on cooldown.
            // Example: 4 seconds left minus 1.5 leaves 2.5.
            if (skillNode != null && skillNode.state == SkillBag.SkillNode.State.CD)
            {
                skillNode.time -= __currentScriptValues[SUB_CD_TIME_INDEX].fValue;
            }
        }
    }
}
