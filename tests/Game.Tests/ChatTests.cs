/*
 * Runs end-to-end chat tests. Each starts a HomeServer, logs the game in as guest on the home
 * screen, and connects a second NetClient as "friend" to send chat through the server. Assertions
 * read the UI through EngineHost object paths; where rows arrive asynchronously, they first wait
 * with Run on a row count or on ChatManager state. Every test stops the server and resets the
 * engine in a finally block, so a failed assertion does not leave a running server for the next
 * test. FriendTests reuses the internal helpers and MAIN through a static using.
 */
using System;
using System.IO;
using System.Threading;
using com.storm.message.chat;
using com.storm.message.general;
using GameServer;
using Logic;
using Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ChatTests
    {
        internal const string MAIN = "GameRoot/UIRoot/Layer0/MainPannel(Clone)/";
        const string CHAT = "GameRoot/UIRoot/Layer1/ChatUIPanel(Clone)/";

        /// <summary>Frames until the condition holds (MailTests.Run's bound), then one more.</summary>
        internal static void Run(Func<bool> until)
        {
            MailTests.Run(0, until);
            EngineHost.Frame(0.03f);
        }

        /// <summary>A fresh server and the game logged in as guest on the home screen.</summary>
        internal static HomeServer StartHome(out GameRoot root)
        {
            // ChatManager.Single outlives each test, so its world and team lists are emptied
            // first; otherwise messages from an earlier test would show up as rows here.
            ChatManager.Single.WorldChatList.Clear();
            ChatManager.Single.TeamChatList.Clear();
            // Each test gets its own server, loaded from the players.json copied next to the test
            // binaries.
            var server = new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));
            root = MailTests.Home(server, "guest");
            EngineHost.Frame(0.03f);
            return server;
        }

        /// <summary>Another player's client, logged in.</summary>
        internal static NetClient Client(HomeServer server, string account)
        {
            var client = new NetClient();
            client.Connect("127.0.0.1", server.port);
            var login = new LoginRequest { account = account };
            client.Send((int)login.cmd, login);
            bool done = false;
            // Polls for up to 200 rounds, 10 ms apart (about two seconds), and stops at the first
            // message dispatched. It returns the client even if none arrived, so a slow login
            // shows up later as a missing chat row.
            for (int i = 0; i < 200 && !done; i++, Thread.Sleep(10)) client.DispatchMsgs(n => done = true);
            return client;
        }

        static void Say(NetClient client, ChatType type, string content)
        {
            // Sends without waiting; callers wait for the result on the UI with Run.
            var request = new ChatRequest { type = type, content = content };
            client.Send((int)request.cmd, request);
        }

        internal static string Text(string path)
        {
            GameObject go = EngineHost.Find(path);
            // Returns null when the path is missing, so a Run condition comparing text is simply
            // false until the node exists.
            if (go == null) return null;
            var tmp = go.GetComponentInChildren<TMPro.TMP_Text>();
            // TextMeshPro text is preferred; a node with neither component throws from the UGUI
            // lookup.
            return tmp != null ? tmp.text : go.GetComponentInChildren<Text>().text;
        }

        static void OpenChat()
        {
            EngineHost.Click("GameRoot/UIRoot/Layer4/PlayerHeadUI/PanelButton/Btn_Chat");
            EngineHost.Frame(0.03f);
        }

        /// <summary>
        /// Counts the rows under a list; throws if the path is missing.
        /// </summary>
        static int Items(string path) { return EngineHost.Find(path).transform.childCount; }

        [Fact]
        public void WorldMessageIsSentAndReceivedThroughServerAndEmptyOneIsRefused()
        {
            HomeServer server = StartHome(out GameRoot root);
            try
            {
                NetClient friend = Client(server, "friend");
                OpenChat();
                // Clicking Send with empty input must not bring up the Loading overlay, so no
                // request goes out.
                EngineHost.Click(CHAT + "Chat/Send");
                Assert.Null(EngineHost.Find("GameRoot/UIRoot/Layer5/Loading"));
                EngineHost.Type(CHAT + "Chat/Input", "hello");
                EngineHost.Click(CHAT + "Chat/Send");
                // The sent message shows as one ChatOneselfUIItem row named Me.
                Run(() => Items(CHAT + "Chat/List") == 1);
                Assert.Equal("hello", Text(CHAT + "Chat/List/ChatOneselfUIItem(Clone)/txt_Desc"));
                Assert.Equal("Me", Text(CHAT + "Chat/List/ChatOneselfUIItem(Clone)/txt_Name"));
                Say(friend, ChatType.CHAT_TYPE_WORLD, "hi guest");
                // The friend's world message becomes the second row, a ChatElsePlayerUIItem
                // carrying the friend's display name.
                Run(() => Items(CHAT + "Chat/List") == 2);
                Assert.Equal("Friend", Text(CHAT + "Chat/List/ChatElsePlayerUIItem(Clone)/txt_Name"));
                Assert.Equal("hi guest", Text(CHAT + "Chat/List/ChatElsePlayerUIItem(Clone)/txt_Desc"));
                friend.Close();
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void TabsShowRoomChatUnionNoticesOrTheEmptyText()
        {
            HomeServer server = StartHome(out GameRoot root);
            try
            {
                NetClient friend = Client(server, "friend");
                OpenChat();
                // The Troops tab lists room chat only, so of the two messages the friend sends,
                // only "room" becomes a row.
                EngineHost.Click(CHAT + "Tabs/Troops");
                Say(friend, ChatType.CHAT_TYPE_WORLD, "world");
                Say(friend, ChatType.CHAT_TYPE_ROOM, "room");
                Run(() => ChatManager.Single.TeamChatList.Count == 1);
                Assert.Equal(1, Items(CHAT + "Chat/List"));
                Assert.Equal("room", Text(CHAT + "Chat/List/ChatElsePlayerUIItem(Clone)/txt_Desc"));

                EngineHost.Click(CHAT + "Tabs/Team");
                // On this server the union tab shows three rows, including a welcome notice and a
                // join request from Rookie; approving the request switches that row to its Done
                // part.
                Run(() => Items(CHAT + "Chat/List") == 3);
                Assert.Equal("Welcome to the union!", Text(CHAT + "Chat/List/ChatSystemUIItem(Clone)/txt_Desc"));
                string join = CHAT + "Chat/List/TeamAddSysUIItem(Clone)/";
                Assert.Equal("Rookie", Text(join + "Untreated/Name"));
                EngineHost.Click(join + "Untreated/Ok");
                Run(() => EngineHost.Find(join + "Done").activeSelf);
                Assert.Equal("Guest approved the request", Text(join + "Done/Desc"));

                // Clearing unionId and dropping the second room member leaves the guest alone and
                // outside a union, so both tabs fall back to the Null text and hide the Chat list.
                root.gamePlayer.unionId = null;
                root.gamePlayer.roomMsgInfo.playerInfos.RemoveAt(1);
                EngineHost.Click(CHAT + "Tabs/Troops");
                Assert.Equal("You are not in a team", Text(CHAT + "Null/Text"));
                EngineHost.Click(CHAT + "Tabs/Team");
                Assert.Equal("You have not joined a union", Text(CHAT + "Null/Text"));
                Assert.False(EngineHost.Find(CHAT + "Chat").activeSelf);
                friend.Close();
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void InviteMarkersWithoutThreeNumbersShowAsAPlainMessageInWorldAndUnionChat()
        {
            HomeServer server = StartHome(out GameRoot root);
            try
            {
                NetClient friend = Client(server, "friend");
                OpenChat();
                // A world message wrapped in the invite markers but holding no three numbers is
                // shown verbatim and is not flagged as an invite.
                Say(friend, ChatType.CHAT_TYPE_WORLD, "<!-->hi<-->");
                Run(() => Items(CHAT + "Chat/List") == 1);
                Assert.Equal("<!-->hi<-->", Text(CHAT + "Chat/List/ChatElsePlayerUIItem(Clone)/txt_Desc"));
                Assert.False(ChatManager.Single.WorldChatList[0].isInvite);

                EngineHost.Click(CHAT + "Tabs/Team");
                Say(friend, ChatType.CHAT_TYPE_UNION, "<!-->1|x|<-->");
                // The union tab already holds the three rows from this server, so the fourth is
                // the new message, shown verbatim because "1|x|" does not hold three numbers.
                Run(() => Items(CHAT + "Chat/List") == 4);
                Assert.Equal("<!-->1|x|<-->", Text(CHAT + "Chat/List/ChatElsePlayerUIItem(Clone)/txt_Desc"));
                friend.Close();
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void OnlyTheRoomLeaderSendsAnInvite()
        {
            HomeServer server = StartHome(out GameRoot root);
            try
            {
                OpenChat();
                // As room leader, the guest's world invite becomes one FormTeamMyUIItem row whose
                // text is built from the room's details.
                EngineHost.Click(CHAT + "Chat/InviteWorld");
                Run(() => Items(CHAT + "Chat/List") == 1);
                Assert.Equal("25 cups, 2 players: Boss battle", Text(CHAT + "Chat/List/FormTeamMyUIItem(Clone)/txt_Desc"));

                // With leadership moved to another id, the team invite is refused with a message
                // box once Loading is gone, and no row is added.
                root.gamePlayer.roomMsgInfo.leaderId = "10002";
                EngineHost.Click(CHAT + "Chat/InviteTeam");
                Run(() => EngineHost.Find("GameRoot/UIRoot/Layer5/Loading") == null);
                Assert.Equal("Only the team leader can invite", Text("GameRoot/UIRoot/Layer5/MsgBox(Clone)/Text_Msg"));
                Assert.Equal(1, Items(CHAT + "Chat/List"));
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }
    }
}
