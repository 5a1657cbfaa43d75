/*
 * Adds the target count of every skill hit reported for the client player to progress, capped at
 * config.value by the base setter.
 */
namespace Quest
{
    public class HeroSkillTotalHitPeopleNode : WarQuestNode
    {
        public HeroSkillTotalHitPeopleNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnSkillHitTargetHandler(int targetCount)
        {
            currentProgress += targetCount;
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.skillHitTargetCountHandler += OnSkillHitTargetHandler;
        }
    }
}
