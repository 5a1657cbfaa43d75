// Stand-in of the game's server (not part of the game).
using com.storm.message.player;

namespace GameServer
{
    public partial class HomeServer
    {
        private void RegisterGuide()
        {
            On<UpdateGuideRequest>(OnUpdateGuide);
        }

        /// <summary>
        /// Stores the player's beginner guide progress (returned at login); no reply.
        /// </summary>
        private void OnUpdateGuide(Session session, UpdateGuideRequest request)
        {
            session.player.guideId = request.nextGuideId;
            Log("guide " + session.player.playerId + " -> " + request.nextGuideId);
        }
    }
}
