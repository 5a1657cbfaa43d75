/*
 * Counts the client player's talent-count events and scores when the count reaches script value 1
 * no later than script value 0 seconds of game time. Because the check uses equality, only the
 * event that hits the target exactly can score; with a target of 3 by 60 seconds, a third event at
 * 70 never scores.
 */
namespace Quest
{
    public class SecondsOwnTalentPointsNode : WarQuestNode
    {
        public const int SECONDS_AFTER_INDEX = 0;
        public const int TALENT_POINTS_COUNT_INDEX = 1;
        int __currentTanlentCount;

        public SecondsOwnTalentPointsNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnPlayerTanlentCountChanged(War.WarPlayer warPlayer)
        {
            __currentTanlentCount++;
            if (__currentTanlentCount == config.scriptValues[TALENT_POINTS_COUNT_INDEX].nValue
                && owner.mainLogic.warGameMode.currentTime <= config.scriptValues[SECONDS_AFTER_INDEX].fValue)
            {
                currentProgress++;
            }
        }

        protected override void __OnCreate()
        {
            __currentTanlentCount = 0;
            owner.clientPlayer.playerTalentCountHandler += OnPlayerTanlentCountChanged;
        }
    }
}
