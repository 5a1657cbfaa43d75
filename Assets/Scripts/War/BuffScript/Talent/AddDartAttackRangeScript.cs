/*
 * Adds value [0] to the dart range in the role's skill bag at start and subtracts it at end. A
 * time-out goes through OnEnd.
 */
namespace War.BuffScript.Talent
{
    /// <summary>
    /// 增加飞镖攻击范围（命中半径）
    /// </summary>
    public class AddDartAttackRangeScript : BuffScriptLogic
    {
        public const int RANGE_INDEX = 0;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __bindRole.skillBag.dartAdditionRange += __currentScriptValues[RANGE_INDEX].fValue;
            // The actor is told only when the range is added; OnEnd does not notify it.
            __bindRole.roleActor.OnAddDartAttackRange();
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.skillBag.dartAdditionRange -= __currentScriptValues[RANGE_INDEX].fValue;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }
    }
}
