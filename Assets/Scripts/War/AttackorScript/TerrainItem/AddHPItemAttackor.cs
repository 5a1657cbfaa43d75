/*
 * A terrain item that heals the first suitable role in range by a percentage of max HP, then plays
 * its trigger effect and removes itself.
 */
using PBMessage;
using UnityEngine;
using War.Actor;
using Utils;
using Table;

namespace War.AttackorScript.TerrainItem
{
    public class AddHPItemAttackor : TerrainItemAttackor
    {
        public const int HP_PERCENT_INDEX = 0;
        /// <summary>
        /// A nonzero value in script value 1 makes the item skip roles that are already at full HP.
        /// </summary>
        public const int HP_FULL_TRIGGERRED_INDEX = 1;
        public AddHPItemAttackor(int configIndex, int camp, int roleIndex)
            : base(configIndex, camp, roleIndex)
        {
        }

        protected override void __OnTriggerred()
        {
            if (__attackorTargets.Count > 0)
            {
                bool trigger = false;
                WarRole targetRole;
                int i = 0, count = __attackorTargets.Count;
                // The loop stops after the first heal, so each item heals one role. For example,
                // targets at full and at half HP with the flag set heal only the second. If every
                // target is skipped, nothing is consumed.
                while (i < count)
                {
                    if (__scriptValues[HP_FULL_TRIGGERRED_INDEX].nValue != 0)
                    {
                        targetRole = __warLogic.warRoles[__attackorTargets[i].index];
                        if (targetRole.hp == targetRole.maxHP) { i++; continue; }
                    }
                    trigger = true;
                    __warLogic.logicActionManager.AddHPPercent(__attackorTargets[i].index, __scriptValues[HP_PERCENT_INDEX].fValue);
                    break;
                }
                if (trigger)
                {
                    base.__OnTriggerred();
                    __warLogic.skillManager.RemoveSkillNode(nodeData.Value);
                }
            }
        }
    }
}
