/*
 * Keeps received chat messages and union system messages; AddNetEvent and RemoveNetEvent attach
 * and detach both handlers on a NetMsgMap. Chat broadcasts are checked for invite markers, stored
 * in the world or team list and announced through ReceiveChat_Event, and a message from someone
 * else raises the main panel's unread count. Union system messages arrive as JSON strings and are
 * deserialized according to their type field. They are kept in arrival order, and only unseen ids
 * are passed to notifyUnionSystem_Handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.storm.message.chat;
using com.storm.message.friend;
using Home;
using Message;
using Newtonsoft.Json;

namespace Logic
{
    /// <summary>
    /// 聊天管理: 收到的世界/小队聊天与战队系统消息
    /// </summary>
    public class ChatManager
    {
        public static readonly ChatManager Single = new ChatManager();

        public List<ChatInfo> WorldChatList = new List<ChatInfo>();
        public List<ChatInfo> TeamChatList = new List<ChatInfo>();
        /// <summary>
        /// 战队系统消息, 元素为UnionSystemInfo&lt;T&gt;
        /// </summary>
        public ArrayList unionSystemInfos = new ArrayList();
        public event Action<ChatInfo> ReceiveChat_Event;
        /// <summary>
        /// 新的战队系统消息
        /// </summary>
        public event Action<ArrayList> notifyUnionSystem_Handler;

        /// <summary>
        /// Holds the ids of unionSystemInfos in the same order, so an id's index here is also its
        /// entry's index in that list.
        /// </summary>
        List<string> __unionSystemIds = new List<string>();

        public void AddNetEvent(NetMsgMap netMsgMap)
        {
            netMsgMap.RegisterEvent((int)ChatProtocol.BROADCAST_CHAT_RESPONSE, OnBroadcastChatResponse);
            netMsgMap.RegisterEvent((int)com.storm.message.G2C_PROTO.NOTIFY_UNION_SYSTEM_MSG_RESPONSE, OnNotifyUnionSystemMsgResponse);
        }

        public void RemoveNetEvent(NetMsgMap netMsgMap)
        {
            netMsgMap.UnRegisterMessage((int)ChatProtocol.BROADCAST_CHAT_RESPONSE, OnBroadcastChatResponse);
            netMsgMap.UnRegisterMessage((int)com.storm.message.G2C_PROTO.NOTIFY_UNION_SYSTEM_MSG_RESPONSE, OnNotifyUnionSystemMsgResponse);
        }

        /// <summary>
        /// 聊天消息: 邀请 "&lt;!--&gt;杯数|人数|模式|&lt;--&gt;" 解析为Cup/TeamNum/ModeId(三项不全是数字的按普通消息); 别人的消息计入未读数
        /// </summary>
        void OnBroadcastChatResponse(MemoryStream memStream, int length)
        {
            var msg = ProtoMsgHeader.GetMsg<BroadcastChatResponse>(memStream, length);
            var info = new ChatInfo { type = msg.type, PlayerID = msg.playerId, Name = msg.name, Content = msg.content, HeadIcon = msg.head, initialTime = DateTime.UtcNow };
            if (msg.content.Contains("<!-->") && msg.content.Contains("<-->"))
            {
                // Both markers are stripped wherever they appear and the rest is split on '|':
                // "<!-->1200|3|2|<-->" gives ["1200","3","2",""], so Cup is 1200, TeamNum 3 and
                // ModeId 2.
                string[] contents = msg.content.Replace("<!-->", "").Replace("<-->", "").Split('|');
                int cup, teamNum, modeId;
                if (contents.Length >= 3 && int.TryParse(contents[0], out cup) && int.TryParse(contents[1], out teamNum) && int.TryParse(contents[2], out modeId))
                {
                    info.isInvite = true;
                    info.Cup = cup;
                    info.TeamNum = teamNum;
                    info.ModeId = modeId;
                }
            }
            (msg.type == ChatType.CHAT_TYPE_WORLD ? WorldChatList : TeamChatList).Add(info);
            if (ReceiveChat_Event != null)
                ReceiveChat_Event(info);
            var system = GameRoot.instance.currentGameState as HomeSystem;
            // The local player's own messages, and any state without a main panel, leave the
            // unread count unchanged.
            if (msg.playerId != GameRoot.instance.gamePlayer.playerId && system != null && system.mainPannel != null)
            {
                system.mainPannel.playerHeadUI.ChatNum++;
                system.mainPannel.playerHeadUI.SetChatNum();
            }
        }

        /// <summary>
        /// 战队系统消息(JSON, type决定sysMsg的类型): 已有的id更新, 新的追加并通知
        /// </summary>
        void OnNotifyUnionSystemMsgResponse(MemoryStream memStream, int length)
        {
            var msg = ProtoMsgHeader.GetMsg<NotifyUnionSystemMsgResponse>(memStream, length);
            var newInfos = new ArrayList();
            foreach (string json in msg.systemMsgs)
            {
                // Reads only id and type first, so that the full message can then be deserialized
                // into the matching UnionSystemInfo generic type.
                var head = JsonConvert.DeserializeAnonymousType(json, new { id = "", type = UnionSysMsgType.SYSTEM });
                object info;
                switch (head.type)
                {
                    case UnionSysMsgType.ADD:
                        info = JsonConvert.DeserializeObject<UnionSystemInfo<UnionAddSystemMsg>>(json);
                        break;
                    case UnionSysMsgType.EXIT:
                        info = JsonConvert.DeserializeObject<UnionSystemInfo<UnionExitSystemMsg>>(json);
                        break;
                    case UnionSysMsgType.CHAT:
                        info = JsonConvert.DeserializeObject<UnionSystemInfo<UnionChatSystemMsg>>(json);
                        break;
                    // Types other than ADD, EXIT and CHAT use the base UnionSystemMsg payload.
                    default:
                        info = JsonConvert.DeserializeObject<UnionSystemInfo<UnionSystemMsg>>(json);
                        break;
                }
                int index = __unionSystemIds.IndexOf(head.id);
                // A repeated id replaces the stored entry in place and is not announced again.
                if (index >= 0)
                {
                    unionSystemInfos[index] = info;
                    continue;
                }
                __unionSystemIds.Add(head.id);
                unionSystemInfos.Add(info);
                newInfos.Add(info);
            }
            // Listeners receive only the new entries of this batch, and nothing at all when every
            // entry was a repeat.
            if (newInfos.Count > 0 && notifyUnionSystem_Handler != null)
                notifyUnionSystem_Handler(newInfos);
        }
    }
}
