/*
 * Sums the targets hit by the client player's skills. Each roleDeadHandler event resets the sum to
 * zero if it is still below config.value; once it reaches that value, the setter keeps it there.
 */
namespace Quest
{
    public class HeroSkillLHitPeopleNode : WarQuestNode
    {
        public HeroSkillLHitPeopleNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnRoleDead(War.WarRole warRole)
        {
            if (currentProgress < config.value)
                currentProgress = 0;
        }

        void OnSkillHitTargetCount(int targetCount)
        {
            currentProgress += targetCount;
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.roleDeadHandler += OnRoleDead;
            owner.clientPlayer.skillHitTargetCountHandler += OnSkillHitTargetCount;
        }
    }
}
