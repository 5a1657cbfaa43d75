/*
 * Lets a room leader kick a player. Request_LeaderKickPlayer sends the request. The reply handler,
 * attached and detached with AddNetEvent and RemoveNetEvent, calls DestroyLoading and passes the
 * reply state to Gun_Event.
 */
using System;
using System.IO;
using com.storm.message;
using com.storm.message.pvp;
using Home;
using Message;

namespace Logic
{
    /// <summary>
    /// 房间(小队)管理
    /// </summary>
    public class RoomManager
    {
        public static readonly RoomManager Single = new RoomManager();

        /// <summary>
        /// 踢人结果, 0成功
        /// </summary>
        public event Action<int> Gun_Event;

        public void AddNetEvent(NetMsgMap netMsgMap)
        {
            netMsgMap.RegisterEvent((int)G2C_PROTO.LEADER_KICK_PLAYER_RESPONSE, OnLeaderKickPlayerResponse);
        }

        public void RemoveNetEvent(NetMsgMap netMsgMap)
        {
            netMsgMap.UnRegisterMessage((int)G2C_PROTO.LEADER_KICK_PLAYER_RESPONSE, OnLeaderKickPlayerResponse);
        }

        /// <summary>
        /// 队长把玩家踢出房间
        /// </summary>
        public void Request_LeaderKickPlayer(string roomId, string playerId)
        {
            var request = new LeaderKickPlayerRequest { roomId = roomId, playerId = playerId };
            // Sent with the same third argument as the other requests whose replies call
            // DestroyLoading.
            GameRoot.instance.SendData(request.cmd, request, true);
        }

        void OnLeaderKickPlayerResponse(MemoryStream memStream, int length)
        {
            GameRoot.instance.DestroyLoading(false);
            var response = ProtoMsgHeader.GetMsg<LeaderKickPlayerResponse>(memStream, length);
            // The event fires for every reply, whether it succeeded or not; the manager keeps no
            // room state of its own to update.
            if (Gun_Event != null)
                Gun_Event((int)response.state);
        }
    }
}
