/*
 * In boss game mode, adds one progress each time flowerCampChangedHandler reports the client
 * player's camp, whatever campCount says. In other modes no handler is attached and progress stays
 * zero.
 */
namespace Quest
{
    public class IntimateFriendOccupyFlowerNode : WarQuestNode
    {
        public IntimateFriendOccupyFlowerNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnFlowerCampCountChanged(int camp, int campCount)
        {
            if (camp == owner.clientPlayer.camp)
            {
                currentProgress++;
            }
        }

        protected override void __OnCreate()
        {
            War.GameMode.BossGameMode gameMode = owner.mainLogic.warGameMode as War.GameMode.BossGameMode;
            if (gameMode != null)
            {
                gameMode.flowerCampChangedHandler += OnFlowerCampCountChanged;
            }
        }
    }
}
