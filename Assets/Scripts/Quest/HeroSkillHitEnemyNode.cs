/*
 * Stores the size of any single skill hit that reaches at least config.value targets; the setter
 * caps it, so one such hit completes the quest.
 */
namespace Quest
{
    public class HeroSkillHitEnemyNode : WarQuestNode
    {
        public HeroSkillHitEnemyNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnSkillHitTarget(int targetCount)
        {
            if (targetCount >= config.value)
                currentProgress = targetCount;
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.skillHitTargetCountHandler += OnSkillHitTarget;
        }
    }
}
