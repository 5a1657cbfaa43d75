/*
 * Spawns a terrain item's trigger effect on each role the item hit. For every entry in the
 * attackor's target list, it creates an auto-released effect on that role, bound to
 * triggerBindBone and kept for triggerModelKeepTime, unless triggerModelRes is "-1". A null
 * attackor does nothing.
 */
using Common;

namespace War
{
    namespace Actor
    {
        namespace Impl
        {
            public class TerrainItemActorHelper
            {
                public static void OnTrigger(WarLogic mainLogic, AttackorScript.SkillTerrainItemAttackor attckor)
                {
                    if (attckor != null)
                    {
                        var count = attckor.attackorTargets.Count;
                        for (var i = 0; i < count; ++i)
                        {
                            var targetRole = mainLogic.warRoles[attckor.attackorTargets[i].index];
                            if (attckor.skillItemConfig.triggerModelRes != "-1")
                                AutoReleaseEffectNode.Create(attckor.skillItemConfig.triggerModelKeepTime.toRoundFloat(),
                                    attckor.skillItemConfig.triggerModelRes, attckor.skillItemConfig.triggerBindBone,
                                    targetRole.roleActor);
                        }

                    }

                }
            }
        }
    }
}
