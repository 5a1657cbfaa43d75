using com.storm.message;

namespace Logic
{
    /// <summary>
    /// 好友信息 (FriendsManager.FriendInfoMap)
    /// </summary>
    public class FriendInfo
    {
        public string PlayerID;
        public string Name;
        public int CurCup;
        /// <summary>
        /// 头像id (HeadDataTable)
        /// </summary>
        public string Head;
        /// <summary>
        /// State, Time, DoNotDisturb, RoomId and RoomNum are set only by FriendsManager state
        /// updates.
        /// </summary>
        public FriendState State;
        /// <summary>
        /// 最后在线的服务器时间
        /// </summary>
        public long Time;
        public bool DoNotDisturb;
        public string RoomId;
        public int RoomNum;
    }
}
