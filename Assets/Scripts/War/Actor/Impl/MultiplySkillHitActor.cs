/*
 * Plays a hit effect on every target of a multi-hit skill. The effect is picked from the
 * '|'-separated hitEffectModelRes list by the index last set through SetUsedIndex. For example,
 * with "a|b|c" and SetUsedIndex(2), each target gets "c" bound to hitEffectBindBone for the
 * rounded keep time.
 */
using UnityEngine;
using Table;
using System.Collections.Generic;

namespace War.Actor.Impl
{
    /// <summary>
    /// 多次击中目标后造成伤害方式
    /// </summary>
    public class MultiplySkillHitActor : ISkillHitActor,ISkillMulityHitActor
    {
        private int __currentUseIndex;
        private string[] __effectUrlArray;
        private SkillTable.Config __skillConfig;

        public MultiplySkillHitActor(Table.SkillTable.Config config)
        {
            __skillConfig = config;
            __currentUseIndex = 0;
            // The first entry, index 0, is used until SetUsedIndex changes it. An index past the
            // last entry throws when hits are shown.
            __effectUrlArray = __skillConfig.hitEffectModelRes.Split('|');
        }

        public void OnHitSkillTargets(List<LogicActionManager.RoleNode> targetNodes)
        {
            int len = targetNodes.Count;
            for(int i = 0; i < len; ++i)
            {
                AutoReleaseEffectNode.Create(__skillConfig.hitEffectKeepTime.toRoundFloat(), __effectUrlArray[__currentUseIndex],
                    __skillConfig.hitEffectBindBone, GameWarSystem.GetMainLogic().warRoles[targetNodes[i].index].roleActor);
            }
        }

        public void Destroy()
        {
            
        }

        public void SetUsedIndex(int index)
        {
            __currentUseIndex = index;
        }
    }
}
