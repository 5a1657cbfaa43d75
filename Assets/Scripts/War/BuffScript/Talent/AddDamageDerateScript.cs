/*
 * Adds the first script value to the bound role's damage reduction percent, and removes the buff
 * the first time the role takes hit damage. The reduction and the hit listener are both undone
 * when it ends or its time runs out.
 */
using War.SkillScript;
using UnityEngine;
using Utils;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 誓言神盾增加减伤buff
    /// </summary>
    public class AddDamageDerateScript : BuffScriptLogic
    {
        public const int DAMAGE_DERATE_PERCENT_INDEX = 0;

        public override void OnStart(int index)
        {
            base.OnStart(index);
            __bindRole.damageSubPercent += __currentScriptValues[DAMAGE_DERATE_PERCENT_INDEX].fValue;
            __bindRole.roleHitDamageHandler += OnRoleHitDamage;
        }

        protected override void OnTimeEnd()
        {
            base.OnTimeEnd();
            __bindRole.roleHitDamageHandler -= OnRoleHitDamage;
            __bindRole.damageSubPercent -= __currentScriptValues[DAMAGE_DERATE_PERCENT_INDEX].fValue;
        }

         public override void OnEnd()
        {
 	        base.OnEnd();
            __bindRole.roleHitDamageHandler -= OnRoleHitDamage;
            __bindRole.damageSubPercent -= __currentScriptValues[DAMAGE_DERATE_PERCENT_INDEX].fValue;
        }

         /// <summary>
         /// Any hit ends the buff, whatever its damage or crit. The reduction is therefore meant to
         /// take effect on that first hit.
         /// </summary>
         void OnRoleHitDamage(int sourceRoleIndex, int sourceDamage, int destDamage, bool isCrit)
         {
             __mainLogic.bufferManager.RemoveBuffer(__bindIndex);
         }
    }
}
