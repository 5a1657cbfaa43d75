/*
 * Keeps the friend list keyed by player id and handles the friend replies. Requests go out through
 * GameRoot.SendData. The matching handlers, attached by AddNetEvent and removed by RemoveNetEvent,
 * update FriendInfoMap and then raise an event with the result. State replies refresh stored
 * friends and give listeners a state copy for every player in the reply, whether a friend or not.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.storm.message;
using com.storm.message.friend;
using Home;
using Message;

namespace Logic
{
    /// <summary>
    /// 好友管理 (GamePlayer.friendsManager): 好友列表与状态, 查找/添加/删除好友
    /// </summary>
    public class FriendsManager
    {
        /// <summary>
        /// 好友, key为playerId
        /// </summary>
        public Dictionary<string, FriendInfo> FriendInfoMap = new Dictionary<string, FriendInfo>();
        /// <summary>
        /// Raised with one Friend_StateInfo per entry of a state reply.
        /// </summary>
        public event UpdateState_EventHandler UpdatePlayerState_Event;
        /// <summary>
        /// 添加好友结果, 0成功
        /// </summary>
        public event Action<int> AddFriend_Event;
        public event Action<int> DeleteFriend_Event;
        public event List_EventSearchFriend SearchFriend_Event;

        public void AddNetEvent(NetMsgMap netMsgMap)
        {
            netMsgMap.RegisterEvent((int)FriendProtocol.UPDATE_PLAYER_STATE_RESPONSE, OnUpdatePlayerStateResponse);
            netMsgMap.RegisterEvent((int)FriendProtocol.ADD_FRIEND_RESPONSE, OnAddFriendResponse);
            netMsgMap.RegisterEvent((int)FriendProtocol.DELETE_FRIEND_RESPONSE, OnDeleteFriendResponse);
            netMsgMap.RegisterEvent((int)FriendProtocol.FIND_FRIEND_RESPONSE, OnFindFriendResponse);
        }

        /// <summary>
        /// Must be given the same NetMsgMap as AddNetEvent, so that the same handlers are removed.
        /// </summary>
        public void RemoveNetEvent(NetMsgMap netMsgMap)
        {
            netMsgMap.UnRegisterMessage((int)FriendProtocol.UPDATE_PLAYER_STATE_RESPONSE, OnUpdatePlayerStateResponse);
            netMsgMap.UnRegisterMessage((int)FriendProtocol.ADD_FRIEND_RESPONSE, OnAddFriendResponse);
            netMsgMap.UnRegisterMessage((int)FriendProtocol.DELETE_FRIEND_RESPONSE, OnDeleteFriendResponse);
            netMsgMap.UnRegisterMessage((int)FriendProtocol.FIND_FRIEND_RESPONSE, OnFindFriendResponse);
        }

        /// <summary>
        /// Sent without the third argument that the other requests pass, and its handler does not
        /// call DestroyLoading.
        /// </summary>
        public void Request_UpdatePlayerState(List<string> playerIds)
        {
            var request = new UpdatePlayerStateRequest();
            request.playerIds.AddRange(playerIds);
            GameRoot.instance.SendData(request.cmd, request);
        }

        /// <summary>
        /// The reply comes back as ADD_FRIEND_RESPONSE to OnAddFriendResponse, which calls
        /// DestroyLoading.
        /// </summary>
        public void Request_AddFriend(string playerId, AddFriedType type)
        {
            var request = new AddFriendRequest { playerId = playerId, type = type };
            GameRoot.instance.SendData(request.cmd, request, true);
        }

        public void Request_DeleteFriend(string playerId)
        {
            var request = new DeleteFriendRequest { playerId = playerId };
            GameRoot.instance.SendData(request.cmd, request, true);
        }

        /// <summary>
        /// 按名字或id查找玩家
        /// </summary>
        public void Request_FindFriend(string name)
        {
            var request = new FindFriendRequest { name = name };
            GameRoot.instance.SendData(request.cmd, request, true);
        }

        /// <summary>
        /// 加入一个好友 (登录回复中的好友列表, 添加好友成功)
        /// </summary>
        public void AddFriend(PlayerFriendMsgInfo info)
        {
            // Assigning by key replaces any entry with the same player id, so a re-added friend is
            // not duplicated.
            FriendInfoMap[info.playerId] = new FriendInfo { PlayerID = info.playerId, Name = info.name, Head = info.head, CurCup = info.cup };
            // This runs after the entry is stored, because __SetState only writes state into
            // players already in the map.
            __SetState(info.stateInfo);
        }

        /// <summary>
        /// Copies the state into the matching friend if one exists, and always returns a
        /// Friend_StateInfo, so replies about non-friends still reach listeners.
        /// </summary>
        Friend_StateInfo __SetState(PlayerStateMsgInfo info)
        {
            FriendInfo friend;
            if (FriendInfoMap.TryGetValue(info.playerId, out friend))
            {
                friend.State = info.state;
                friend.Time = info.time;
                friend.DoNotDisturb = info.isDoNotDisturb;
                friend.RoomId = info.roomId;
                friend.RoomNum = info.roomNum;
            }
            return new Friend_StateInfo { PlayerID = info.playerId, State = info.state, Time = info.time, IsDoNotDisturb = info.isDoNotDisturb, RoomId = info.roomId, RoomNum = info.roomNum };
        }

        void OnUpdatePlayerStateResponse(MemoryStream memStream, int length)
        {
            var response = ProtoMsgHeader.GetMsg<UpdatePlayerStateResponse>(memStream, length);
            // ConvertAll keeps reply order and makes one state copy per entry.
            var stateInfos = response.stateInfos.ConvertAll(__SetState);
            if (UpdatePlayerState_Event != null)
                UpdatePlayerState_Event(stateInfos);
        }

        void OnAddFriendResponse(MemoryStream memStream, int length)
        {
            GameRoot.instance.DestroyLoading(false);
            var response = ProtoMsgHeader.GetMsg<AddFriendResponse>(memStream, length);
            // Only a successful reply adds the friend; the event carries the state either way.
            if (response.state == ErrorCode.OK)
                AddFriend(response.friendInfo);
            if (AddFriend_Event != null)
                AddFriend_Event((int)response.state);
        }

        void OnDeleteFriendResponse(MemoryStream memStream, int length)
        {
            GameRoot.instance.DestroyLoading(false);
            var response = ProtoMsgHeader.GetMsg<DeleteFriendResponse>(memStream, length);
            if (response.state == ErrorCode.OK)
                FriendInfoMap.Remove(response.playerId);
            if (DeleteFriend_Event != null)
                DeleteFriend_Event((int)response.state);
        }

        void OnFindFriendResponse(MemoryStream memStream, int length)
        {
            GameRoot.instance.DestroyLoading(false);
            var response = ProtoMsgHeader.GetMsg<FindFriendResponse>(memStream, length);
            // Search results are passed on as received, without touching the friend map.
            if (SearchFriend_Event != null)
                SearchFriend_Event(response.friendInfos);
        }
    }
}
