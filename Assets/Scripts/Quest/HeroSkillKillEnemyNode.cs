/*
 * Adds one progress for each role the client player kills with the hero skill type and ignores
 * kills with any other skill type.
 */
namespace Quest
{
    public class HeroSkillKillEnemyNode : WarQuestNode
    {
        public HeroSkillKillEnemyNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void KillWarRoleHandler(int targetRoleIndex, War.WarRole.SkillType skillType)
        {
            if (skillType == War.WarRole.SkillType.HERO_SKILL)
            {
                currentProgress++;
            }
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.killWarRoleHandler += KillWarRoleHandler;
        }
    }
}
