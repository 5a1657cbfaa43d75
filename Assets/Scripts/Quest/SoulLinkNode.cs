/*
 * Adds one progress each time the client player's skill bag raises soulLinkToTeamHandler, up to
 * config.value.
 */
namespace Quest
{
    public class SoulLinkNode : WarQuestNode
    {
        public SoulLinkNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnSoulinkTranslateOK()
        {
            currentProgress++;
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.skillBag.soulLinkToTeamHandler += OnSoulinkTranslateOK;
        }
    }
}
