/*
 * Drives the home screens end to end by clicking objects at UI paths through EngineHost, advancing
 * frames, and then checking what the screens show and what the player model holds. Tests that need
 * a server build a HomeServer over players.json and log in with MailTests.Home. Their finally
 * blocks reset the engine and stop the server, so the next test starts from an empty scene. The
 * other tests build a bare scene with SceneTests.Scene and check a single widget, or the toast's
 * timing, with no server involved.
 */
using System;
using System.IO;
using System.Linq;
using com.storm.message.player;
using GameServer;
using Home;
using Table;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HomeScreensTests
    {
        /// <summary>
        /// Every path below is a full hierarchy path from GameRoot, so a path that has drifted
        /// makes EngineHost.Find return null and the test fail on that step.
        /// </summary>
        const string UI = "GameRoot/UIRoot/";
        const string FOOTER = UI + "Layer0/MainPannel(Clone)/PlayerFooterUI/";
        const string TOAST = UI + "Layer5/MsgBox(Clone)/Text_Msg";

        /// <summary>
        /// A missing object counts as inactive, so tests can assert false on a mark that was never
        /// created.
        /// </summary>
        static bool Active(string path) { GameObject go = EngineHost.Find(path); return go != null && go.activeInHierarchy; }

        [Fact]
        public void TalentChosenOnALevelTheSavedListDoesNotReachIsSaved()
        {
            var server = new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));
            try
            {
                GameRoot root = MailTests.Home(server, "guest");
                // Seeds hero 1001 with a one-entry talent list, so the chosen talent sits on a
                // level the saved list does not yet reach.
                root.gamePlayer.heroManager.HeroMap["1001"].talentList = new System.Collections.Generic.List<string> { "2" };
                EngineHost.Click(FOOTER + "Btn_Talent");
                MailTests.Run(0.1f);
                // Item 8 is picked by position in the panel's child order, so reordering the
                // panel's items changes which talent is chosen.
                EngineHost.Find(UI + "Layer4/TalentInfoUIPanel(Clone)").GetComponentsInChildren<TalentInfoUIItem>()[8].OnClick();     // level 2, option 2
                EngineHost.Click(UI + "Layer4/TalentInfoUIPanel(Clone)/Btn_Save");
                // The panel closing is the sign that the save round trip has finished;
                // MailTests.Run with a done check is bounded only by its 5 s wall clock.
                MailTests.Run(3, () => EngineHost.Find(UI + "Layer4/TalentInfoUIPanel(Clone)") == null);
                // The existing entry is kept and a second entry is appended for the new level,
                // rather than the choice being dropped.
                Assert.Equal(new[] { "2", "1" }, root.gamePlayer.heroManager.HeroMap["1001"].talentList);
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void LeaderboardHonorRoadMonthCardTalentAndModeThroughTheServer()
        {
            var server = new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));
            try
            {
                GameRoot root = MailTests.Home(server, "guest");
                EngineHost.Click(UI + "Layer4/PlayerHeadUI/PanelButton/Btn_Menu");
                MailTests.Run(0.5f);
                EngineHost.Click(UI + "Layer4/HomeSettingUIWidget(Clone)/Btn_Top");
                string top = UI + "Layer2/TopUIPanel(Clone)/Widget/";
                // Guest's rank is shown as "2", which matches the second row of the list checked
                // below.
                Assert.Equal("2", MailTests.Until(top + "Obj_Cup/Txt_Top", "2"));
                MailTests.Run(0.2f);
                Transform rows = EngineHost.Find(top + "Scroll/Content").transform;
                // Rows must appear in cup order, each as name plus cup count; the two players tied
                // at 10 are expected as Rookie before Shopper.
                Assert.Equal(new[] { "Friend 80", "Guest 35", "Melon 20", "Rookie 10", "Shopper 10" }, Enumerable.Range(0, rows.childCount).Select(i => rows.GetChild(i))
                    .Select(r => r.Find("Txt_Name").GetComponent<Text>().text + " " + r.Find("Txt_Cup").GetComponent<TMPro.TMP_Text>().text));

                EngineHost.Click(FOOTER + "Btn_HonorRoad");
                string first = UI + "Layer1/HonorRoad1/Btn_Receive", second = UI + "Layer1/HonorRoad2/Btn_Receive";
                MailTests.Run(0.1f);
                EngineHost.Click(first);
                // Claiming the first honor road reward raises gold from the 1500 that guest starts
                // with to 1700.
                Assert.Equal("1700", MailTests.Until(UI + "Layer4/PlayerHeadUI/PanelGold/Txt_Gold", "1700"));
                Assert.True(Active(first + "/Img_Recevied"));
                // A second claim of the same reward and a claim of the second reward both change
                // nothing: gold stays 1700 and the second reward gets no received mark.
                EngineHost.Click(first);
                EngineHost.Click(second);
                MailTests.Run(0.5f);
                Assert.Equal("1700", MailTests.Text(UI + "Layer4/PlayerHeadUI/PanelGold/Txt_Gold"));
                Assert.False(Active(second + "/Img_Recevied"));
                EngineHost.Click(UI + "Layer4/PlayerHeadUI/PanelBackMain");

                EngineHost.Click(FOOTER + "Btn_MonthCard");
                EngineHost.Click(UI + "Layer2/ActivityMonth(Clone)/Btn_Receive");
                MailTests.Run(1.6f);
                // Claiming the month card without having bought one is refused with a toast.
                Assert.Equal("Buy the month card first", MailTests.Until(TOAST, "Buy the month card first"));

                EngineHost.Click(FOOTER + "Btn_Talent");
                MailTests.Run(0.1f);
                // With no seeded list, picking item 1 saves a list of three entries with zeros for
                // the levels that were not chosen.
                EngineHost.Find(UI + "Layer4/TalentInfoUIPanel(Clone)").GetComponentsInChildren<TalentInfoUIItem>()[1].OnClick();
                EngineHost.Click(UI + "Layer4/TalentInfoUIPanel(Clone)/Btn_Save");
                MailTests.Run(3, () => EngineHost.Find(UI + "Layer4/TalentInfoUIPanel(Clone)") == null);
                Assert.Equal(new[] { "1", "0", "0" }, root.gamePlayer.heroManager.HeroMap["1001"].talentList);

                EngineHost.Click(FOOTER + "Btn_Mode");
                MailTests.Run(0.1f);
                EngineHost.Click(UI + "Layer2/TaskUIPanel(Clone)/Content/Mode1");
                // Choosing Mode1 stores war mode id "2" on the player and closes the task panel.
                MailTests.Run(3, () => root.gamePlayer.roomMsgInfo.warModeId == "2");
                Assert.Null(EngineHost.Find(UI + "Layer2/TaskUIPanel(Clone)"));
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void HonorRoadRewardShowsCountOrNameAndIconByType()
        {
            SceneTests.Scene("");
            // Builds a reward cell from a one-row RankTable config, so each case changes only the
            // reward string and the icon.
            Func<string, string, HonorRoadReward3CellItem> cell = (reward, icon) =>
            {
                HonorRoadReward3CellItem item = HonorRoadReward3CellItem.Create();
                item.Init(new RankTable.Config { id = 1, cupCount = 10, smallDanReward = reward, rewardIcon = icon }, 0, new MyWayMsgInfo { id = "1" });
                return item;
            };
            Func<HonorRoadReward3CellItem, string, string> text = (item, child) =>
            {
                GameObject go = item.transform.Find("Btn_Receive/" + child).gameObject;
                // Returns null when the label is hidden, so null in the asserts means "not shown".
                return go.activeSelf ? go.GetComponent<TMPro.TMP_Text>().text : null;
            };
            Func<HonorRoadReward3CellItem, string, string> sprite = (item, child) => item.transform.Find("Btn_Receive/" + child).GetComponent<Image>().sprite.name;

            // With icon "-1" a currency reward shows its count and falls back to the currency's
            // own sprite for both images.
            HonorRoadReward3CellItem gold = cell("currency#gold#200", "-1");
            Assert.Equal(new[] { "200", null }, new[] { text(gold, "TxtMesh_Count"), text(gold, "TxtMesh_Name") });
            Assert.Equal("Art/Currency/Icon_gold", sprite(gold, "Img_ResIcon"));
            Assert.Equal("Art/Currency/Icon_gold", sprite(gold, "Img_Bg/Img_Icon"));

            // An item reward hides the count and shows "id xcount" as its name, here "7 x2", with
            // the configured icon.
            HonorRoadReward3CellItem item7 = cell("item#7#2", "Art/HonorRoad/box");
            Assert.Equal(new[] { null, "7 x2" }, new[] { text(item7, "TxtMesh_Count"), text(item7, "TxtMesh_Name") });
            Assert.Equal("Art/HonorRoad/box", sprite(item7, "Img_Bg/Img_Icon"));

            // A hero reward spawns the hero's model under Obj_RolePos and hides the icon image.
            HonorRoadReward3CellItem hero = cell("hero#1002#1", "-1");
            Assert.Equal("Spider", text(hero, "TxtMesh_Name"));
            Assert.Equal("1002(Clone)", hero.transform.Find("Btn_Receive/Obj_RolePos").GetChild(0).name);
            Assert.False(hero.transform.Find("Btn_Receive/Img_Bg/Img_Icon").gameObject.activeSelf);
            EngineHost.Reset();
        }

        [Fact]
        public void ToastClosesOneAndAHalfSecondsAfterItShows()
        {
            SceneTests.Scene("");
            MessageBox.Instance().ShowMsgBox("hello");
            // At 1.45 s the toast is still up; the next 0.1 s brings it to 1.55 s, past its 1.5 s
            // life.
            EngineHost.Frame(0.05f);
            EngineHost.Frame(1.4f);
            Assert.Equal("hello", MailTests.Text(TOAST));
            EngineHost.Frame(0.1f);
            Assert.Null(EngineHost.Find(UI + "Layer5/MsgBox(Clone)"));
            EngineHost.Reset();
        }
    }
}
