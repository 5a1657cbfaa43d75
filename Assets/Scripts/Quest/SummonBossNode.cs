/*
 * In boss game mode, adds one progress whenever bossStartHandler reports the client player's camp.
 * The role index is ignored, and other modes never subscribe.
 */
namespace Quest
{
    public class SummonBossNode : WarQuestNode
    {
        public SummonBossNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnBossStart(int roleIndex, int camp)
        {
            if (owner.clientPlayer.camp == camp)
            {
                currentProgress++;
            }
        }

        protected override void __OnCreate()
        {
            War.GameMode.BossGameMode gameMode = owner.mainLogic.warGameMode as War.GameMode.BossGameMode;
            if (gameMode != null)
                gameMode.bossStartHandler += OnBossStart;
        }
    }
}
