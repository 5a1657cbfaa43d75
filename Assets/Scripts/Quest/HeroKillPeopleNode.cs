/*
 * Adds one progress for every player death in the war where the client player is the killer or one
 * of the assisting players, up to config.value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest
{
    public class HeroKillPeopleNode : WarQuestNode
    {
        public HeroKillPeopleNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnKillWarPlayerHandler(int killRoleIndex, int deadPlayerIndex, List<int> assisPlayerIndices)
        {
            if (killRoleIndex == owner.clientPlayer.index
                || assisPlayerIndices.Contains(owner.clientPlayerIndex))
            {
                currentProgress++;
            }
        }

        protected override void __OnCreate()
        {
            owner.mainLogic.killWarPlayerHandler += OnKillWarPlayerHandler;
        }
    }
}
