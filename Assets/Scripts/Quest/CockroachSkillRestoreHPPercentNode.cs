/*
 * Counts each skill heal of the client player that lifts HP from at or below the fraction in
 * script value 0 to at or above the fraction in script value 1. The base constructor calls
 * __OnCreate, which subscribes the handler to the skill bag's heal event.
 */
namespace Quest
{
    public class CockroachSkillRestoreHPPercentNode : WarQuestNode
    {
        public const int MIN_HP_PERCENT_INDEX = 0;
        public const int MAX_HP_PERCENT_INDEX = 1;

        public CockroachSkillRestoreHPPercentNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnSkillRestoreHP(int sourceHP, int currentHP)
        {
            // Multiplying maxHP by 1f forces float division; for example, 30 of 200 HP gives 0.15
            // rather than 0.
            Utils.FFloat sourceHPP = new Utils.FFloat(sourceHP / (owner.clientPlayer.maxHP * 1f));
            Utils.FFloat curHPP = new Utils.FFloat(currentHP / (owner.clientPlayer.maxHP * 1f));

            if (sourceHPP <= config.scriptValues[MIN_HP_PERCENT_INDEX].fValue
                && curHPP >= config.scriptValues[MAX_HP_PERCENT_INDEX].fValue)
            {
                currentProgress++;
            }
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.skillBag.skillRestoreHPHandler += OnSkillRestoreHP;
        }
    }
}
