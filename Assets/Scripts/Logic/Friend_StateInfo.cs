/*
 * A plain copy of one player's state from a server state entry, returned by FriendsManager for
 * each update.
 */
using com.storm.message;

namespace Logic
{
    /// <summary>
    /// 服务器返回的一个玩家的状态
    /// </summary>
    public class Friend_StateInfo
    {
        public string PlayerID;
        public FriendState State;
        public long Time;
        public bool IsDoNotDisturb;
        public string RoomId;
        public int RoomNum;
    }
}
