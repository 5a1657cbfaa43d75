/*
 * Stores a share of the HP the bound role loses. On the role's next successful dart, that stored
 * amount is dealt to each target, reduced when the dart hits more than one target, and then the
 * store is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;

namespace War.BuffScript.Talent
{
    /// <summary>
    /// 复仇
    /// </summary>
    public class RevengeScript : BuffScriptLogic
    {
        public const int LOSE_HP_TRANSLATE_PERCENT_INDEX = 0;
        public const int DAMAGE_SUB_PERCENT_INDEX = 1;
        public const int MIN_DAMAGE_SUB_PERCENT_INDEX = 2;

        /// <summary>
        /// Stored damage so far; it goes back to zero after each dart that deals it.
        /// </summary>
        int __currentDamage;

        public override void OnStart(int index)
        {
            base.OnStart(index);

            __bindRole.roleHPChangedHandler += OnRoleHPChanged;
            __bindRole.roleDartOKHandler += OnDartSuccess;
            __currentDamage = 0;
        }

        public override void OnEnd()
        {
            base.OnEnd();
            __bindRole.roleHPChangedHandler -= OnRoleHPChanged;
            __bindRole.roleDartOKHandler -= OnDartSuccess;
        }

        protected override void OnTimeEnd()
        {
            OnEnd();
        }

        void OnRoleHPChanged(int sourceHP, int currentHP, int sourceRoleIndex)
        {
            // Only HP drops add to the store. Example: losing 100 HP at a 0.5 share adds 50.
            int hp = sourceHP - currentHP;
            if(hp > 0)
                __currentDamage +=  Mathf.RoundToInt(hp * __currentScriptValues[LOSE_HP_TRANSLATE_PERCENT_INDEX].fValue.toRoundFloat());
        }

        void OnRoleHitDamage(int sourceRoleIndex, int sourceDamage, int destDamage, bool isCrit)
        {
            __currentDamage += Mathf.RoundToInt(destDamage * __currentScriptValues[LOSE_HP_TRANSLATE_PERCENT_INDEX].fValue.toRoundFloat());
        }

        void OnRoleLoseHP(int sourceRoleIndex, int loseHP)
        {
            __currentDamage += Mathf.RoundToInt(loseHP * __currentScriptValues[LOSE_HP_TRANSLATE_PERCENT_INDEX].fValue.toRoundFloat());
        }

        void OnDartSuccess(List<LogicActionManager.RoleNode> targetNodes)
        {
            // Nothing is stored, so the dart adds no extra damage.
            if (__currentDamage == 0)
                return;

            int dartDamage = __currentDamage;
            
            //效果，相对于上一个，只能作用于武器飞镖攻击
            if (targetNodes.Count > 1)
            {
                // The reduction is the larger of the per-extra-target amount and the minimum.
                // Example: 3 targets, 0.2 per extra, minimum 0.1: max(0.1, 0.4) = 0.4, so each
                // target takes 60% of the store.
                float attackParm = Mathf.Max(__currentScriptValues[MIN_DAMAGE_SUB_PERCENT_INDEX].fValue.toRoundFloat(), (targetNodes.Count - 1) * __currentScriptValues[DAMAGE_SUB_PERCENT_INDEX].fValue.toRoundFloat());
                dartDamage = Mathf.RoundToInt((1f - attackParm) * __currentDamage);
            }

            int cnts = targetNodes.Count;
            for (int i = 0; i < cnts; i++)
                __mainLogic.logicActionManager.OnSubHP(targetNodes[i].index, __bindRole.index, dartDamage);

            __currentDamage = 0;
        }
    }
}
