/*
 * A skill that adds a buff from script value 0 to its own role and aims the buff's HornetScript at
 * the first target's position. It also listens for player kills for as long as it is bound, and
 * Destroy must run to drop that listener.
 */
using UnityEngine;
using System.Collections.Generic;
using War.BuffScript;

namespace War.SkillScript
{
    public class HornetSkillLogic : SkillScriptLogic
    {
        //0 - buffConfig
        public const int BUFF_CONFIG_ID_INDEX = 0;
        private int __buffConfigIndex;
        public override void OnBind(WarLogic mainLogic, int roleIndex, int bagIndex)
        {
            base.OnBind(mainLogic, roleIndex, bagIndex);
            __buffConfigIndex = Table.GameTableManager.instance.GetTable<Table.BuffTable>().indexMap[__scriptValues[BUFF_CONFIG_ID_INDEX].nValue];
            __mainLogic.killWarPlayerHandler += OnKillRole;
        }

        void OnKillRole(int killRoleIndex, int deadPlayerIndex, List<int> assisPlayerIndices)
        {
            // Fires when the bound role made the kill or its player took part as an assist. The
            // cast to WarPlayer is reached only when the first test fails, and the skill node then
            // gets state FIRE_ENABLE with 0.
            if (killRoleIndex == __bindRole.index || assisPlayerIndices.Contains((__bindRole as WarPlayer).playerIndex))
            {
                __bindRole.skillBag.SetSkillNodeState(skillBagIndex, SkillBag.SkillNode.State.FIRE_ENABLE, 0);
            }
        }

        protected override void OnSkillResult()
        {
            base.OnSkillResult();
            int bufferIndex = __mainLogic.bufferManager.AddBuffer(__buffConfigIndex, __bindRole.index, __bindRole.index);
            if (bufferIndex != -1)
            {
                HornetScript script = __mainLogic.bufferManager.bufferPool[bufferIndex].scriptLogic as HornetScript;
                script.targetPosition = __mainLogic.warRoles[__skillTargets[0].index].GetPosition();
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            __mainLogic.killWarPlayerHandler -= OnKillRole;
        }
    }
}
