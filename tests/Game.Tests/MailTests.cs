/*
 * Holds the helpers that the other test classes share for logging in, running frames, and reading
 * shown text, followed by the mail panel tests. Home must run first on a fresh scene; Run, Text
 * and Until then poll the scene while the server thread answers. Tests that use a server stop it
 * and reset the engine in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.storm.message.mail;
using GameServer;
using Home;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MailTests
    {
        const string MAIL = "GameRoot/UIRoot/Layer3/MailUIPanel(Clone)/";
        const string GOLD = "GameRoot/UIRoot/Layer4/PlayerHeadUI/PanelGold/Txt_Gold";

        /// <summary>Starts server and logs account in on a fresh scene (until the SDK's login toast is gone).</summary>
        internal static GameRoot Home(HomeServer server, string account)
        {
            // Started on port 0; the server's port field is read afterwards and written into the
            // scene's connect settings.
            server.Start(0);
            // Login reads the account from this key; it is deleted once home is reached so later
            // scenes do not inherit it.
            PlayerPrefs.SetString("account_k", account);
            GameRoot root = SceneTests.Scene("\"connectIP\": \"127.0.0.1\", \"connectPort\": " + server.port);
            // Home is only considered ready once the state is GAME_HOME and the login toast has
            // gone.
            Run(3, () => root.currentState == GameState.GAME_HOME && EngineHost.Find("GameRoot/UIRoot/Layer5/MsgBox(Clone)") == null);
            PlayerPrefs.DeleteKey("account_k");
            return root;
        }

        /// <summary>Runs frames (the server answers meanwhile) for seconds of game time, or until done (5 s at most).</summary>
        internal static void Run(float seconds, Func<bool> done = null)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // Without done, this runs about seconds / 0.05 frames, e.g. Run(0.5f) is 10 frames.
            // With done, the seconds argument is ignored and only the 5000 ms wall clock bounds
            // the loop.
            for (float t = 0; done == null ? t < seconds : !done() && clock.ElapsedMilliseconds < 5000; t += 0.05f)
            {
                EngineHost.Frame(0.05f);
                // The sleep gives the server thread real time to answer between frames.
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>The shown text (Text or TMP) of the active object at path, null when there is none.</summary>
        internal static string Text(string path)
        {
            GameObject go = EngineHost.Find(path);
            if (go == null || !go.activeInHierarchy) return null;
            // Takes the text between the first and last quote of the dump's first line, e.g. uiLog
            // "hello" gives hello; a line with no quote gives null.
            string line = EngineHost.Dump(path).Split('\n')[0];
            return line.IndexOf('"') < 0 ? null : line.Substring(line.IndexOf('"') + 1, line.LastIndexOf('"') - line.IndexOf('"') - 1);
        }

        /// <summary>Runs frames until the object at path shows text; returns the text shown.</summary>
        internal static string Until(string path, string text)
        {
            // The shown text is returned even when it never matched, so a failing assert reports
            // the real value.
            Run(3, () => Text(path) == text);
            return Text(path);
        }

        /// <summary>Opens the mail panel from the home slide-out menu.</summary>
        internal static void OpenMail()
        {
            EngineHost.Click("GameRoot/UIRoot/Layer4/PlayerHeadUI/PanelButton/Btn_Menu");
            // The slide-out menu needs a frame to appear before its mail button can be clicked.
            Run(0.1f);
            EngineHost.Click("GameRoot/UIRoot/Layer4/HomeSettingUIWidget(Clone)/Btn_Mail");
        }

        static HomeServer Server() => new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));

        [Fact]
        public void ClaimShowsRewardPanelAndGoldGrows()
        {
            HomeServer server = Server();
            try
            {
                Home(server, "guest");
                OpenMail();
                Assert.Equal("Welcome to the garden!", Until(MAIL + "txt_Desc", "Welcome to the garden!"));
                // The first click on the right button changes its label to "Claim"; the second
                // click claims the attachment.
                EngineHost.Click(MAIL + "Img_RightBtn");
                Assert.Equal("Claim", Until(MAIL + "Img_RightBtn/Txt_RightBtn", "Claim"));
                EngineHost.Click(MAIL + "Img_RightBtn");
                // The reward panel shows the attachment as x500, and the mail's own attachment row
                // switches to "Claimed".
                Assert.Equal("x500", Until("GameRoot/UIRoot/Layer5/CommonRewardPanel(Clone)/tran_Parent/MallCurrencyUIItem(Clone)/txt_CurrencyNum", "x500"));
                Assert.Equal("Claimed", Text(MAIL + "tran_RightParent/MallCurrencyUIItem(Clone)/txt_CurrencyNum"));
                EngineHost.Click("GameRoot/UIRoot/Layer5/CommonRewardPanel(Clone)");
                Run(3, () => EngineHost.Find("GameRoot/UIRoot/Layer5/CommonRewardPanel(Clone)") == null);
                Assert.Null(EngineHost.Find("GameRoot/UIRoot/Layer5/CommonRewardPanel(Clone)"));
                EngineHost.Click(MAIL + "Btn_Back");
                // Gold is 1500 + 500 once the panel is back at home.
                Assert.Equal("2000", Until(GOLD, "2000"));
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void ClaimAllTakesUnclaimedMailsWithAttachmentsAndRemoveAllEmptiesTheList()
        {
            HomeServer server = Server();
            try
            {
                GameRoot root = Home(server, "guest");
                var claimed = new List<string>();
                (root.currentGameState as HomeSystem).netMsgMap.RegisterEvent((int)MessageType.SC_EXTRACT_MAIL,
                    (ms, len) => claimed.AddRange(Message.ProtoMsgHeader.GetMsg<ExtractMailResponse>(ms, len).mailIds));
                OpenMail();
                // Waits until three mails are listed and the first one has been marked as read.
                Run(3, () => EngineHost.Find(MAIL + "tran_LeftParent").transform.childCount == 3
                    && !EngineHost.Find(MAIL + "tran_LeftParent/MailUIItem(Clone)/obj_UnRead").activeSelf);
                // The first remove-all leaves two of the three mails in the list.
                EngineHost.Click(MAIL + "Btn_AllRemove");
                Run(3, () => EngineHost.Find(MAIL + "tran_LeftParent").transform.childCount == 2);
                Assert.Equal(2, EngineHost.Find(MAIL + "tran_LeftParent").transform.childCount);
                EngineHost.Click(MAIL + "Btn_AllReceive");
                Run(3, () => claimed.Count > 0);
                // Claim-all takes mails 2 and 3 in one response.
                Assert.Equal(new[] { "2", "3" }, claimed);
                EngineHost.Click(MAIL + "Btn_AllReceive");
                // A second claim-all only shows a toast, and no further ids arrive.
                Assert.Equal("No rewards to claim", Until("GameRoot/UIRoot/Layer5/MsgBox(Clone)/Text_Msg", "No rewards to claim"));
                Assert.Equal(new[] { "2", "3" }, claimed);
                EngineHost.Click(MAIL + "Btn_AllRemove");
                // After the claims, remove-all empties the list and shows the empty-list
                // placeholder.
                Run(3, () => EngineHost.Find(MAIL + "obj_NoLeft").activeSelf);
                Assert.Equal(0, EngineHost.Find(MAIL + "tran_LeftParent").transform.childCount);
                Assert.True(EngineHost.Find(MAIL + "obj_NoLeft").activeSelf);
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void RewardTextComesFromKindIdCount()
        {
            SceneTests.Scene("");
            // Reward strings have the form kind#id#count, e.g. "currency#gold#500" shows x500 with
            // the gold icon.
            var currency = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Mall/MallCurrencyUIItem")).GetComponent<MallCurrencyUIItem>();
            currency.InitMail("currency#gold#500", false);
            Assert.Equal("x500", currency.txt_CurrencyNum.text);
            Assert.Equal("Art/Currency/Icon_gold", currency.img_Icon.sprite.name);
            Assert.False(currency.obj_No.activeSelf);
            // The second argument marks the reward as already claimed, which replaces the count
            // with "Claimed" and shows obj_No.
            currency.InitMail("item#1#2", true);
            Assert.Equal("Claimed", currency.txt_CurrencyNum.text);
            Assert.True(currency.obj_No.activeSelf);
            var hero = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Mall/MallHeroAndSkillUIItem")).GetComponent<MallHeroAndSkillUIItem>();
            hero.InitMail("hero#1002#1", false);
            Assert.Equal("x1", hero.txt_CurrencyNum.text);
            Assert.Equal("Spider", hero.txt_Name.text);
            EngineHost.Reset();
        }
    }
}
