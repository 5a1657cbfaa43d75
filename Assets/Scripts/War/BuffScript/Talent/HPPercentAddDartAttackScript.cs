/*
 * Every frame, recomputes a dart attack bonus that grows with missing HP, up to value [0] at zero
 * HP. OnEnd removes the last bonus that was applied.
 */
using Utils;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 血量百分比增加飞镖攻击力：失去的血量越多加得越多（空血时加满 [0]）
    /// </summary>
    public class HPPercentAddDartAttackScript : BuffScriptLogic
    {
        public const int MAX_ADD_ATTACK_INDEX = 0;

        int __addAttack;

        protected override void OnRun(FFloat elapse)
        {
            base.OnRun(elapse);
            // Removes the previous frame's bonus before adding the new one, so bonuses never pile
            // up.
            __bindRole.additionDartAttack -= __addAttack;
            // Integer math that multiplies before dividing. With a maximum of 20, maxHP 100 and hp
            // 40, the bonus is 20*60/100 = 12. At full HP it is 0.
            __addAttack = __currentScriptValues[MAX_ADD_ATTACK_INDEX].nValue * (__bindRole.maxHP - __bindRole.hp) / __bindRole.maxHP;
            __bindRole.additionDartAttack += __addAttack;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.additionDartAttack -= __addAttack;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }
    }
}
