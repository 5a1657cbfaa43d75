/*
 * Scores when a transfiguration buff starts with the client player's HP at or below one fraction
 * and HP then climbs to at least a second fraction before the buff ends. __hasBuff arms on buff
 * start, disarms on buff end or after scoring, and every HP change tests it.
 */
namespace Quest
{
    public class TransfigurationRestoreHPNode : WarQuestNode
    {
        /// <summary>
        /// Slots 1 and 2 are used because CheckCondition matches slot 0 against the hero id for
        /// this condition type.
        /// </summary>
        public const int MIN_HP_PERCENT = 1;
        public const int MAX_HP_PERCENT = 2;

        bool __hasBuff;

        public TransfigurationRestoreHPNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnBuffBegin()
        {
            Utils.FFloat hpP = new Utils.FFloat(owner.clientPlayer.hp / (1f * owner.clientPlayer.maxHP));
            if (hpP <= config.scriptValues[MIN_HP_PERCENT].fValue)
                __hasBuff = true;
        }

        void OnBuffEnd()
        {
            __hasBuff = false;
        }

        void OnHpChanged(int sourceHP, int currentHP, int sourceRoleIndex)
        {
            // The event's HP arguments are ignored, and the fraction is read fresh from the
            // player; for example, 150 of 200 gives 0.75.
            Utils.FFloat hpP = new Utils.FFloat(owner.clientPlayer.hp / (1f * owner.clientPlayer.maxHP));
            if (hpP >= config.scriptValues[MAX_HP_PERCENT].fValue && __hasBuff)
            {
                currentProgress++;
                __hasBuff = false;
            }
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.roleHPChangedHandler += OnHpChanged;
            owner.clientPlayer.skillBag.transfigurationBuffStartHandler += OnBuffBegin;
            owner.clientPlayer.skillBag.transfigurationBuffEndHandler += OnBuffEnd;
            __hasBuff = false;
        }
    }
}
