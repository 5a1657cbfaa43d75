// Stand-in of the game's server (not part of the game).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.storm.message;
using com.storm.message.chat;
using com.storm.message.friend;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class HomeServer
    {
        /// <summary>
        /// Each union's notices ({ id, type, sysMsg } as the client reads them).
        /// </summary>
        private Dictionary<string, List<JObject>> __unionSysMsgs;

        /// <summary>
        /// Unions, their notices and room parties seeded from social.json (beside the program).
        /// </summary>
        private void RegisterChat()
        {
            JObject social = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "social.json")));
            foreach (var union in social["unions"].ToObject<Dictionary<string, UnionDetailMsgInfo>>()) __unions[union.Key] = union.Value;
            __unionSysMsgs = social["unionMessages"].ToObject<Dictionary<string, List<JObject>>>();
            foreach (RoomMsgInfo room in social["rooms"].ToObject<List<RoomMsgInfo>>()) __rooms[room.roomId] = room;
            On<ChatRequest>(OnChat);
            On<UnionFeedbackAddRequest>(OnUnionFeedbackAdd);
        }

        /// <summary>
        /// Sends a message to every connection whose player matches.
        /// </summary>
        private void SendTo(Func<PlayerData, bool> match, int msgId, object msg)
        {
            lock (__sessions)
                foreach (Session s in __sessions.Where(s => s.player != null && match(s.player)).ToList()) s.Send(msgId, msg);
        }

        private void SendUnionSysMsgs(string unionId, IEnumerable<JObject> entries, Session only = null)
        {
            var notify = new NotifyUnionSystemMsgResponse();
            notify.systemMsgs.AddRange(entries.Select(e => e.ToString(Formatting.None)));
            SendTo(p => p.unionId == unionId && (only == null || only.player == p), (int)G2C_PROTO.NOTIFY_UNION_SYSTEM_MSG_RESPONSE, notify);
        }

        private void SendUnionSysMsgs(Session session)
        {
            string unionId = session.player.unionId;
            if (unionId != null && __unionSysMsgs.TryGetValue(unionId, out List<JObject> entries)) SendUnionSysMsgs(unionId, entries, session);
        }

        /// <summary>
        /// World: to everyone online; room: to the room's members; union: kept as a union notice and sent to its members.
        /// </summary>
        private void OnChat(Session session, ChatRequest request)
        {
            PlayerData player = session.player;
            var response = new ChatResponse();
            if (request.type == ChatType.CHAT_TYPE_UNION)
            {
                if (player.unionId == null) response.state = ErrorCode.UNION_NO_RIGHT;
                else
                {
                    if (!__unionSysMsgs.TryGetValue(player.unionId, out List<JObject> entries)) __unionSysMsgs[player.unionId] = entries = new List<JObject>();
                    var entry = JObject.FromObject(new
                    {
                        id = (__unionSysMsgs.Values.Sum(l => l.Count) + 1).ToString(), type = UnionSysMsgType.CHAT,
                        sysMsg = new UnionChatSystemMsg { content = request.content, playerId = player.playerId, playerName = player.roleName, playerHead = player.head },
                    });
                    entries.Add(entry);
                    SendUnionSysMsgs(player.unionId, new[] { entry });
                }
            }
            else
            {
                var room = RoomOf(player.playerId);
                var chat = new BroadcastChatResponse { type = request.type, playerId = player.playerId, name = player.roleName, head = player.head, content = request.content };
                SendTo(p => request.type == ChatType.CHAT_TYPE_WORLD || p == player || room != null && room.playerInfos.Any(m => m.playerId == p.playerId),
                    (int)ChatProtocol.BROADCAST_CHAT_RESPONSE, chat);
            }
            Log("chat " + request.type + " from " + player.playerId + ": " + request.content + " -> " + response.state);
            session.Send((int)ChatProtocol.CHAT_RESPONSE, response);
        }

        /// <summary>
        /// A manager or the leader agrees to (the applicant joins) or refuses a pending join request; the updated
        /// notice goes to the union's members.
        /// </summary>
        private void OnUnionFeedbackAdd(Session session, UnionFeedbackAddRequest request)
        {
            PlayerData player = session.player;
            var response = new UnionFeedbackAddResponse();
            JObject entry = player.unionId != null && __unionSysMsgs.TryGetValue(player.unionId, out List<JObject> entries)
                ? entries.FirstOrDefault(e => (string)e["id"] == request.sysMsgId && (int)e["type"] == (int)UnionSysMsgType.ADD) : null;
            if (player.untionTitle <= 1 || entry == null || (int)entry["sysMsg"]["actionType"] != 0) response.state = ErrorCode.UNION_NO_RIGHT;
            else
            {
                entry["sysMsg"]["actionType"] = request.agree ? 1 : 2;
                entry["sysMsg"]["managerName"] = player.roleName;
                PlayerData applicant = FindPlayer((string)entry["sysMsg"]["playerId"]);
                if (request.agree && applicant != null)
                {
                    applicant.unionId = player.unionId;
                    applicant.untionTitle = 1;
                }
            }
            Log("union join request " + request.sysMsgId + " agree " + request.agree + " -> " + response.state);
            session.Send((int)G2C_PROTO.UNION_FEEDBACK_ADD_RESPONSE, response);
            if (response.state == ErrorCode.OK) SendUnionSysMsgs(player.unionId, new[] { entry });
        }
    }
}
