/*
 * Counts consecutive hero-skill kills by the client player, and a kill with any other skill type
 * breaks the streak. Progress is set to the streak minus one; for example, three hero-skill kills
 * in a row give 2.
 */
namespace Quest
{
    public class HeroSkillLKillNode : WarQuestNode
    {
        public const int HERO_ID_INDEX = 0;
        int __currentLKillCount;
        public HeroSkillLKillNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void KillWarRoleHandler(int targetRoleIndex, War.WarRole.SkillType skillType)
        {
            if (War.WarRole.SkillType.HERO_SKILL == skillType)
            {
                __currentLKillCount++;
                if (__currentLKillCount >= 2)
                    currentProgress = __currentLKillCount - 1;
            }
            else
                __currentLKillCount = 0;
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.killWarRoleHandler += KillWarRoleHandler;
            __currentLKillCount = 0;
        }
    }
}
