// Stand-in of the game's server (not part of the game).
using System.Linq;
using com.storm.message;
using com.storm.message.friend;

namespace GameServer
{
    public partial class HomeServer
    {
        private void RegisterFriend()
        {
            On<UpdatePlayerStateRequest>(OnUpdatePlayerState);
            On<AddFriendRequest>(OnAddFriend);
            On<FindFriendRequest>(OnFindFriend);
            On<DeleteFriendRequest>(OnDeleteFriend);
            On<PlayerDetailsRequest>(OnPlayerDetails);
            On<SettingDoNotDisturbRequest>(OnDoNotDisturb);
        }

        private PlayerData FindPlayer(string playerId)
        {
            return __players.Values.FirstOrDefault(p => p.playerId == playerId);
        }

        /// <summary>
        /// Whether a connection is logged in as the player.
        /// </summary>
        private bool IsOnline(PlayerData player)
        {
            lock (__sessions) return __sessions.Any(s => s.player == player);
        }

        /// <summary>
        /// In a room if its room has others; time = last time online.
        /// </summary>
        private PlayerStateMsgInfo StateOf(PlayerData player)
        {
            bool online = IsOnline(player);
            var room = RoomOf(player.playerId);
            return new PlayerStateMsgInfo
            {
                playerId = player.playerId, time = player.offlineTime, isDoNotDisturb = player.isDoNotDisturb,
                state = !online ? FriendState.Offline : room != null && room.playerInfos.Count > 1 ? FriendState.InRoom : FriendState.Online,
                roomId = room?.roomId, roomNum = room == null ? 0 : room.playerInfos.Count,
            };
        }

        private PlayerFriendMsgInfo FriendMsgOf(PlayerData player)
        {
            return new PlayerFriendMsgInfo { playerId = player.playerId, name = player.roleName, head = player.head, cup = player.cup, stateInfo = StateOf(player) };
        }

        private void OnUpdatePlayerState(Session session, UpdatePlayerStateRequest request)
        {
            var response = new UpdatePlayerStateResponse();
            response.stateInfos.AddRange(request.playerIds.Select(FindPlayer).Where(p => p != null).Select(StateOf));
            session.Send((int)FriendProtocol.UPDATE_PLAYER_STATE_RESPONSE, response);
        }

        /// <summary>
        /// Makes both players friends of each other.
        /// </summary>
        private void OnAddFriend(Session session, AddFriendRequest request)
        {
            PlayerData other = FindPlayer(request.playerId);
            var response = new AddFriendResponse();
            if (other == null || other == session.player) response.state = ErrorCode.PLAYER_NOT_FOUND;
            else if (session.player.friends.Contains(other.playerId)) response.state = ErrorCode.FRIEND_ALREADY;
            else
            {
                session.player.friends.Add(other.playerId);
                other.friends.Add(session.player.playerId);
                response.friendInfo = FriendMsgOf(other);
            }
            Log("add friend " + session.player.playerId + " -> " + request.playerId + ": " + response.state);
            session.Send((int)FriendProtocol.ADD_FRIEND_RESPONSE, response);
        }

        /// <summary>
        /// Other players whose name contains the text or whose id is the text.
        /// </summary>
        private void OnFindFriend(Session session, FindFriendRequest request)
        {
            string text = request.name ?? "";
            var response = new FindFriendResponse();
            response.friendInfos.AddRange(__players.Values
                .Where(p => p != session.player && (p.playerId == text || p.roleName.IndexOf(text, System.StringComparison.OrdinalIgnoreCase) >= 0))
                .Select(p => new AddFriendMsgInfo { playerId = p.playerId, name = p.roleName, head = p.head, cup = p.cup }));
            session.Send((int)FriendProtocol.FIND_FRIEND_RESPONSE, response);
        }

        private void OnDeleteFriend(Session session, DeleteFriendRequest request)
        {
            session.player.friends.Remove(request.playerId);
            FindPlayer(request.playerId)?.friends.Remove(session.player.playerId);
            session.Send((int)FriendProtocol.DELETE_FRIEND_RESPONSE, new DeleteFriendResponse { playerId = request.playerId });
        }

        private void OnPlayerDetails(Session session, PlayerDetailsRequest request)
        {
            PlayerData player = FindPlayer(request.playerId);
            var response = new PlayerDetailsResponse { state = player == null ? ErrorCode.PLAYER_NOT_FOUND : ErrorCode.OK };
            if (player != null)
                response.info = new PlayerDetailsMsgInfo { playerId = player.playerId, name = player.roleName, head = player.head, level = player.level, cup = player.cup };
            session.Send((int)FriendProtocol.PLAYER_DETAILS_RESPONSE, response);
        }

        private void OnDoNotDisturb(Session session, SettingDoNotDisturbRequest request)
        {
            session.player.isDoNotDisturb = request.isDoNotDisturb;
            Log("do not disturb " + session.player.playerId + ": " + request.isDoNotDisturb);
            session.Send((int)FriendProtocol.SETTING_DO_NOT_DISTURB_RESPONSE, new SettingDoNotDisturbResponse());
        }
    }
}
