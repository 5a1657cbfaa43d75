// Stand-in of the game's server (not part of the game).
using System.Collections.Generic;
using System.Linq;
using com.storm.message;
using com.storm.message.pvp;

namespace GameServer
{
    public partial class HomeServer
    {
        /// <summary>
        /// The room parties by room id.
        /// </summary>
        private readonly Dictionary<string, RoomMsgInfo> __rooms = new Dictionary<string, RoomMsgInfo>();

        private void RegisterRoom()
        {
            On<LeaderKickPlayerRequest>(OnLeaderKickPlayer);
            On<BattleChangeModeRequest>(OnBattleChangeMode);
        }

        /// <summary>
        /// Only the room's leader changes the room's game mode.
        /// </summary>
        private void OnBattleChangeMode(Session session, BattleChangeModeRequest request)
        {
            var response = new BattleChangeModeResponse { warModeId = request.warModeId };
            RoomMsgInfo room = LedRoom(session, request.roomId);
            if (room == null) response.state = ErrorCode.ROOM_NOT_LEADER;
            else room.warModeId = request.warModeId;
            Log(session.player.roleName + " room " + request.roomId + " mode " + request.warModeId + ": " + response.state);
            session.Send(36004, response);
        }

        /// <summary>
        /// The room roomId when the session's player leads it, else null.
        /// </summary>
        private RoomMsgInfo LedRoom(Session session, string roomId)
        {
            return __rooms.TryGetValue(roomId ?? "", out RoomMsgInfo room) && room.leaderId == session.player.playerId ? room : null;
        }

        private RoomMsgInfo RoomOf(string playerId)
        {
            return __rooms.Values.FirstOrDefault(r => r.playerInfos.Any(m => m.playerId == playerId));
        }

        /// <summary>
        /// The player's room; a player in none gets a room of its own (leader of it).
        /// </summary>
        private RoomMsgInfo RoomFor(PlayerData player)
        {
            RoomMsgInfo room = RoomOf(player.playerId);
            if (room != null) return room;
            room = new RoomMsgInfo { roomId = "r" + player.playerId, leaderId = player.playerId, warModeId = "1" };
            room.playerInfos.Add(new MemberMsgInfo { playerId = player.playerId, name = player.roleName, head = player.head, level = player.level });
            return __rooms[room.roomId] = room;
        }

        /// <summary>
        /// Only the room's leader removes a member.
        /// </summary>
        private void OnLeaderKickPlayer(Session session, LeaderKickPlayerRequest request)
        {
            var response = new LeaderKickPlayerResponse();
            RoomMsgInfo room = LedRoom(session, request.roomId);
            if (room == null) response.state = ErrorCode.ROOM_NOT_LEADER;
            else room.playerInfos.RemoveAll(m => m.playerId == request.playerId);
            session.Send((int)G2C_PROTO.LEADER_KICK_PLAYER_RESPONSE, response);
        }
    }
}
