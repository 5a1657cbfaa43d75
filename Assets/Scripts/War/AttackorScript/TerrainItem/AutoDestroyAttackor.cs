/*
 * A terrain item that removes itself as soon as any role enters its radius, without playing the
 * actor's trigger effect.
 */
using PBMessage;
using UnityEngine;
using Utils;
using Table;
using War.GameMode;

namespace War.AttackorScript.TerrainItem
{
    public class AutoDestroyAttackor : TerrainItemAttackor
    {
        public AutoDestroyAttackor(int configIndex, int camp, int roleIndex) : base(configIndex, camp, roleIndex)
        {
        }

        protected override void __OnTriggerred()
        {
            __warLogic.skillManager.RemoveSkillNode(nodeData.Value);
        }
    }
}
