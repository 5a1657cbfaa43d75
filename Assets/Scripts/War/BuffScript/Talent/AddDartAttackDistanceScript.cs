/*
 * Adds the first script value to the bound role's extra dart distance while the buff lasts and
 * tells the role's actor; the amount is taken back when it ends.
 */
using War.SkillScript;
using Utils;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 增加飞镖攻击距离
    /// </summary>
    public class AddDartAttackDistanceScript : BuffScriptLogic
    {
        public const int DISTANCE_INDEX = 0;

        public override void OnStart(int index)
        {
            base.OnStart(index);

            // DartScript reads this extra distance when a dash starts, so only darts started after
            // this point go farther.
            __bindRole.skillBag.dartAdditionDistance += __currentScriptValues[DISTANCE_INDEX].fValue;
            __bindRole.roleActor.OnAddDartAttackDistance();
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.skillBag.dartAdditionDistance -= __currentScriptValues[DISTANCE_INDEX].fValue;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }
    }
}
