using System;
using com.storm.message.chat;

namespace Logic
{
    /// <summary>
    /// 一条聊天消息 (世界/小队/战队频道)
    /// </summary>
    public class ChatInfo
    {
        /// <summary>
        /// Decides the list: world goes to WorldChatList, every other type to TeamChatList.
        /// </summary>
        public ChatType type;
        public string PlayerID;
        public string Name;
        public string Content;
        /// <summary>
        /// 头像id (HeadDataTable)
        /// </summary>
        public string HeadIcon;
        /// <summary>
        /// 邀请消息 "&lt;!--&gt;杯数|人数|模式|&lt;--&gt;" 解析出的内容
        /// </summary>
        public int Cup;
        public int TeamNum;
        public int ModeId;
        /// <summary>
        /// When false, Cup, TeamNum and ModeId stay 0.
        /// </summary>
        public bool isInvite;
        /// <summary>
        /// 收到的时间 (UTC)
        /// </summary>
        public DateTime initialTime;
        /// <summary>
        /// 非0为系统通知
        /// </summary>
        public int InformType;
    }
}
