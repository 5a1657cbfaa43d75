/*
 * In boss game mode only, counts a game ended in the client player's camp's favour if it ends
 * before scoreExternalTimeHandler first fires. That first event unsubscribes both handlers, so a
 * later game end is ignored. In other modes nothing is subscribed and progress stays zero.
 */
namespace Quest
{
    public class IntimateFriendBDTWNode : WarQuestNode
    {
        public IntimateFriendBDTWNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnGameEnd(int winCamp)
        {
            if (owner.clientPlayer.camp == winCamp)    
            {
                currentProgress++;
            }
        }

        void OnStartDoubleScore()
        {
            War.GameMode.BossGameMode gameMode = owner.mainLogic.warGameMode as War.GameMode.BossGameMode;
            if (gameMode != null)
            {
                gameMode.gameEndHandler -= OnGameEnd;
                gameMode.scoreExternalTimeHandler -= OnStartDoubleScore;
            }
        }

        protected override void __OnCreate()
        {
            War.GameMode.BossGameMode gameMode = owner.mainLogic.warGameMode as War.GameMode.BossGameMode;
            if (gameMode != null)
            {
                gameMode.gameEndHandler += OnGameEnd;
                gameMode.scoreExternalTimeHandler += OnStartDoubleScore;
            }
        }
    }
}
