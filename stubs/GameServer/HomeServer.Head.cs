// Stand-in of the game's server (not part of the game).
using com.storm.message;
using com.storm.message.player;

namespace GameServer
{
    public partial class HomeServer
    {
        private void RegisterHead()
        {
            On<ModifyHeadRequest>(OnModifyHead);
        }

        /// <summary>
        /// Sets the player's head when the player owns it.
        /// </summary>
        private void OnModifyHead(Session session, ModifyHeadRequest request)
        {
            bool owned = session.player.headList.Contains(request.headId);
            if (owned) session.player.head = request.headId;
            session.Send((int)G2C_PROTO.MODIFY_HEAD_RESPONSE, new ModifyHeadResponse { state = owned ? ErrorCode.OK : ErrorCode.HEAD_NOT_OWNED });
        }
    }
}
