/*
 * Counts each player kill or assist by the client player made while its hero skill logic reports
 * the maximum buff layer count. __OnCreate caches that logic by casting the hero skill's script
 * logic, then subscribes to the war's kill event.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest
{
    public class GlowwormBuffKillPeopleNode : WarQuestNode
    {
        War.SkillScript.GlowwormLogic __skillLogic;

        public GlowwormBuffKillPeopleNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnKillWarPlayerHandler(int killRoleIndex, int deadPlayerIndex, List<int> assisPlayerIndices)
        {
            if ((killRoleIndex == owner.clientPlayer.index
                || assisPlayerIndices.Contains(owner.clientPlayerIndex))
                && __skillLogic.IsMaxBuffLayerCount())
            {
                currentProgress++;
            }
        }

        protected override void __OnCreate()
        {
            __skillLogic = owner.clientPlayer.skillBag.GetHeroSkillNode().skillScriptLogic as War.SkillScript.GlowwormLogic;
            owner.mainLogic.killWarPlayerHandler += OnKillWarPlayerHandler;
        }
    }
}
