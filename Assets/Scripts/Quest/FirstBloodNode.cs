/*
 * Judges only the first player kill reported by the war logic. Progress rises if the client player
 * killed or assisted, and the handler then unsubscribes itself, so no later kill can count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest
{
    public class FirstBloodNode : WarQuestNode
    {
        public FirstBloodNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnKillPlayer(int killRoleIndex, int deadPlayerIndex, List<int> assisPlayerIndices)
        {
            if (killRoleIndex == owner.clientPlayer.index
                || assisPlayerIndices.Contains(owner.clientPlayerIndex))
            {
                currentProgress++;
            }
            owner.mainLogic.killWarPlayerHandler -= OnKillPlayer;
        }

        protected override void __OnCreate()
        {
            owner.mainLogic.killWarPlayerHandler += OnKillPlayer;
        }
    }
}
