namespace Quest
{
    public class HeroSkillDoubleKillNode : WarQuestNode
    {
        public const int HERO_ID_INDEX = 0;
        int __currentDKillCount;
        public HeroSkillDoubleKillNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void KillWarRoleHandler(int targetRoleIndex, War.WarRole.SkillType skillType)
        {
            if (War.WarRole.SkillType.HERO_SKILL == skillType)
            {
                __currentDKillCount++;
                if (__currentDKillCount >= 2)
                    currentProgress = __currentDKillCount - 1;
            }
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.killWarRoleHandler += KillWarRoleHandler;
            __currentDKillCount = 0;
        }
    }
}
