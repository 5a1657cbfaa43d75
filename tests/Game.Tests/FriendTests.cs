/*
 * Checks the friends list against a HomeServer's data, and the state text of a single list row.
 * The first test reuses ChatTests' server, login and wait helpers, and also opens a teammate's
 * window from the main panel. The second test builds rows by hand from one FriendInfo placed in
 * friendsManager, varying its state and time.
 */
using System;
using com.storm.message;
using GameServer;
using Logic;
using Net;
using UnityEngine;
using Xunit;
using static Game.Tests.ChatTests;

namespace Game.Tests
{
    public class FriendTests
    {
        [Fact]
        public void FriendsListShowsServersFriendsWithStatesAndTeammateRowOpensItsWindow()
        {
            HomeServer server = StartHome(out GameRoot root);
            try
            {
                NetClient friend = Client(server, "friend");
                EngineHost.Click(MAIN + "PlayerFooterUI/Btn_Friend");
                string list = "GameRoot/UIRoot/Layer1/FriendUIPanel(Clone)/FriendUIWidget(Clone)/List";
                Run(() => Text(list + "/FriendListUIItem(Clone)/txt_State") == "In a room");
                Transform rows = EngineHost.Find(list).transform;
                Assert.Equal(2, rows.childCount);
                Assert.Equal("Friend", Text(list + "/FriendListUIItem(Clone)/txt_Name"));
                // Both rows share the FriendListUIItem(Clone) name, so a path only finds the
                // first; the second row is reached by child index.
                Assert.Equal("Rookie", rows.GetChild(1).Find("txt_Name").GetComponent<UnityEngine.UI.Text>().text);
                Assert.StartsWith("Offline", rows.GetChild(1).Find("txt_State").GetComponent<TMPro.TMP_Text>().text);

                // The teammate's object under Obj_Team is named by the id 10002; kicking it
                // removes that object and leaves one player in the room.
                EngineHost.Click(MAIN + "Obj_Team/10002");
                string window = "GameRoot/UIRoot/Layer2/TeammateClickUIWindow(Clone)/Bg/";
                Assert.Equal("Art/Bg/btn_grey", EngineHost.Find(window + "Add").GetComponent<UnityEngine.UI.Image>().sprite.name);
                EngineHost.Click(window + "Kick");
                Run(() => EngineHost.Find(MAIN + "Obj_Team/10002") == null);
                Assert.Single(root.gamePlayer.roomMsgInfo.playerInfos);
                friend.Close();
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void StateTextFollowsFriendState()
        {
            GameRoot root = SceneTests.Scene("");
            root.gamePlayer = new GamePlayer();
            var info = new FriendInfo { Name = "A", Head = "1" };
            root.gamePlayer.friendsManager.FriendInfoMap["1"] = info;
            // Offline times are milliseconds before now: 30000 ms is half a minute yet shows as "1
            // min", 7200000 ms shows as 2 h, and 3 × 86400000 ms as 3 days.
            long now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            var cases = new (FriendState, long, string)[]
            {
                (FriendState.Online, 0, "Online"), (FriendState.Battling, 0, "In battle"), (FriendState.InRoom, 0, "In a room"),
                (FriendState.Free, 0, ""), (FriendState.Offline, now - 30000, "Offline 1 min"), (FriendState.Offline, now - 7200000, "Offline 2 h"),
                (FriendState.Offline, now - 3 * 86400000L, "Offline 3 d"),
            };
            foreach (var (state, time, text) in cases)
            {
                // A fresh row for each case; Init reads the FriendInfo stored under key "1", so
                // each case sets its state and time first.
                var item = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Friend/FriendListUIItem")).GetComponent<FriendListUIItem>();
                info.State = state;
                info.Time = time;
                item.Init("1", 0, null);
                Assert.Equal(text, item.txt_State.text);
            }
            EngineHost.Reset();
        }
    }
}
