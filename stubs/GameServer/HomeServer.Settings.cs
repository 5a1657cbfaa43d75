// Stand-in of the game's server (not part of the game).
using com.storm.message.player;

namespace GameServer
{
    public partial class HomeServer
    {
        private void RegisterSettings()
        {
            On<ModifyIntimacyInviteRequest>(OnModifyIntimacyInvite);
            On<Back2LoginRequest>(OnBack2Login);
        }

        private void OnModifyIntimacyInvite(Session session, ModifyIntimacyInviteRequest request)
        {
            session.player.intimacyInvite = request.inviteFlag;
            Log(session.player.roleName + " intimacy invite " + request.inviteFlag);
        }

        /// <summary>
        /// Logs the player out of this connection and tells the client to go back to its login.
        /// </summary>
        private void OnBack2Login(Session session, Back2LoginRequest request)
        {
            Log(session.player.roleName + " back to login");
            session.player = null;
            session.Send(30002, new Back2LoginResponse());
        }
    }
}
