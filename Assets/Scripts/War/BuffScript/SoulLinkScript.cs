/*
 * Links the bound enemy to the source role. While linked, all three of the bound role's HP-loss
 * events are scaled down. Each run step ends the link if the two are too far apart. Otherwise it
 * raycasts along the link and, for every enemy hero in the way, adds a debuff and moves attack
 * from that hero to the bound role, capped at the hero's initAttack. __subDamageHeroMap records
 * each transfer so __Remove can give it back. The link also ends when the source role dies.
 */
using UnityEngine;
using Table;
using Utils;
using System.Collections.Generic;

namespace War.BuffScript
{
    /// <summary>
    /// 灵魂焰术，链接目标，每次只能链接一个目标
    /// 如果距离超过设定值则移除
    /// </summary>
    public class SoulLinkScript : BuffScriptLogic
    {
        public const int SUB_DAMAGE_PERCENT_INDEX = 0;
        public const int SUB_DAMAGE_INDEX = 1;
        public const int SUB_DAMAGE_BUFF_CONFIG_INDEX = 2;
        public const int MAX_DISTANCE_INDEX = 3;

        /// <summary>
        /// Raycast buffer with room for 6 hits; more hits than that are dropped.
        /// </summary>
        private RaycastHit[] __hitArrays;
        /// <summary>
        /// Never assigned or read in the code shown.
        /// </summary>
        private int __addAttackValueBuffConfigIndex;
        private int __subDamageBuffConfigIndex;
        /// <summary>
        /// Multiplier for incoming HP loss, equal to 1 minus the configured reduction.
        /// </summary>
        private FFloat __subDamagePercent;
        /// <summary>
        /// Total attack moved so far from each hero. It never exceeds that hero's initAttack, and
        /// __Remove undoes exactly these amounts.
        /// </summary>
        private Dictionary<int, int> __subDamageHeroMap;           // key:heroindex, value:subAttackValue

        public override void OnStart(int index)
        {
 	         base.OnStart(index);
             BuffTable buffTable = GameTableManager.instance.GetTable<BuffTable>();

             // Example: a reduction of 0.3 gives a multiplier of 0.7, so a 100 HP loss becomes 70.
             __subDamagePercent = new FFloat(1f) - __currentScriptValues[SUB_DAMAGE_PERCENT_INDEX].fValue;
             __subDamageBuffConfigIndex = buffTable.indexMap[__currentScriptValues[SUB_DAMAGE_BUFF_CONFIG_INDEX].nValue];
             __hitArrays = new RaycastHit[6];
             __subDamageHeroMap = new Dictionary<int, int>();

             // The same scaling handler is hooked to all three loss events, so every kind of HP
             // loss is reduced.
             __bindRole.roleChangedResboundLoseHandler += OnLoseHP;
             __bindRole.roleChangedHitDamageHandler += OnLoseHP;
             __bindRole.roleChangedLoseHPHandler += OnLoseHP;

             WarRole warRole = __mainLogic.warRoles[__bindLogic.sourceRoleIndex];
             // The link depends on the source role, so its death removes this buff.
             warRole.roleDeadHandler += OnSourceRoleDead;
             warRole.OnSkillHitTargetRoleCount(1);
        }

        void OnLoseHP(int sourceRoleIndex, ref int hp)
        {
            // Rounds to the nearest integer after scaling.
            hp = Mathf.RoundToInt(__subDamagePercent.toRoundFloat() * hp);
        }

        void OnSourceRoleDead(WarRole role)
        {
            __mainLogic.bufferManager.RemoveBuffer(__bindIndex);
        }

        public override void OnEnd()
        {
            __Remove();
            base.OnEnd();
        }

        protected override void OnTimeEnd()
        {
            __Remove();
	        base.OnTimeEnd();
        }

        void __Remove()
        {
            // Unhooks every handler added in OnStart. Then, for every hero in the map, it returns
            // the moved attack to that hero and takes it off the bound role, so total attack is
            // unchanged overall.
            WarRole warRole = __mainLogic.warRoles[__bindLogic.sourceRoleIndex];
            warRole.roleDeadHandler -= OnSourceRoleDead;

            __bindRole.roleChangedResboundLoseHandler -= OnLoseHP;
            __bindRole.roleChangedHitDamageHandler -= OnLoseHP;
            __bindRole.roleChangedLoseHPHandler -= OnLoseHP;

            WarRole tempWarRole;
            foreach (KeyValuePair<int, int> pair in __subDamageHeroMap)
            {
                tempWarRole = __mainLogic.warRoles[pair.Key];
                tempWarRole.additionAttack += pair.Value;
                __bindRole.additionAttack -= pair.Value;
            }
        }

        protected override void OnRun(FFloat elapse)
        {
 	         base.OnRun(elapse);

             WarRole warRole = __mainLogic.warRoles[__bindLogic.sourceRoleIndex];
             Vector3 sourcePosition = warRole.GetPosition();
             Vector3 currentPosition = __bindRole.GetPosition();

             Vector3 forward = currentPosition - sourcePosition;
             FFloat distance = new FFloat(forward.magnitude);
             // At or beyond the maximum distance the link breaks at once, and no raycast happens
             // this step.
             if (distance >= __currentScriptValues[MAX_DISTANCE_INDEX].fValue)
             {
                 __mainLogic.bufferManager.RemoveBuffer(__bindIndex);
             }
             else
             {
                 forward.Normalize();
                 Ray ray = new Ray(sourcePosition, forward);
                 // Casts from the source toward the bound role, only as far as the bound role, and
                 // only against the Hero layer.
                 int cnts = Physics.RaycastNonAlloc(ray, __hitArrays, new FFloat(Vector3.Distance(sourcePosition, currentPosition)).toRoundFloat(), 1 << LayerMask.NameToLayer("Hero"));

                 if (cnts > 0)
                 {
                     for (int i = 0; i < cnts; i++)
                     {
                         RaycastHit hitInfo = __hitArrays[i];
                         WarRole hitRole = hitInfo.collider.GetComponent<WarRole>();
                         // Heroes in the bound role's own camp are skipped.
                         if (hitRole.camp != __bindRole.camp)
                         {
                             //BUFF
                             int buffIndex = __mainLogic.bufferManager.AddBuffer(__subDamageBuffConfigIndex, __bindRole.index, hitRole.index, true);
                             // If the debuff can't be added, no attack is moved for that hero this
                             // step.
                             if (buffIndex == -1)
                                 continue;

                             //增加
                             int originalAdditionAttackValue = 0;
                             // A hero seen for the first time gets a zero entry, so __Remove can
                             // always find it.
                             if (!__subDamageHeroMap.TryGetValue(hitRole.index, out originalAdditionAttackValue))
                                 __subDamageHeroMap.Add(hitRole.index, originalAdditionAttackValue);

                             // Example: initAttack 50, step amount 20, 40 already moved. 60 would
                             // reach the cap, so only 10 is moved and the entry becomes 50.
                             // soulLinkToTeamHandler fires only on the step that reaches the cap;
                             // after that, this check fails.
                             if (originalAdditionAttackValue < hitRole.initAttack)
                             {
                                 int addValue = __currentScriptValues[SUB_DAMAGE_INDEX].nValue;
                                 int newValue = originalAdditionAttackValue + addValue;
                                 if (newValue >= hitRole.initAttack)
                                 {
                                     addValue = hitRole.initAttack - originalAdditionAttackValue;
                                     originalAdditionAttackValue = hitRole.initAttack;
                                     if(warRole.skillBag.soulLinkToTeamHandler != null)
                                         warRole.skillBag.soulLinkToTeamHandler();
                                 }
                                 else
                                     originalAdditionAttackValue = newValue;

                                 // Each step moves at most the step amount from every hero the ray
                                 // hits, so the transfer grows the longer a hero stays on the
                                 // link.
                                 __bindRole.additionAttack += addValue;
                                 hitRole.additionAttack -= addValue;

                                 __subDamageHeroMap[hitRole.index] = originalAdditionAttackValue;
                             }
                         }
                     }
                 }
             }
        }
    }
}
