/*
 * Tests the beginner guide end to end. A HomeServer starts with guest's stored guide step preset,
 * the game logs in, and the guide resumes at that step. Talk lines are read with ReadLine, and
 * guided clicks go through ClickHole, which waits for the finger to sit on the target and then
 * clicks the hole node rather than the target. Progress is checked on the server's player record
 * and by logging in again on the same server. xUnit builds a new instance per test, so __server
 * belongs to one test, and Dispose stops it and clears the saved account.
 */
using System;
using System.IO;
using System.Threading;
using BeginnerGuide;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GuideTests : IDisposable
    {
        const string TALK = "GameRoot/UIRoot/Layer5/Tteaching(Clone)";
        const string PANEL = "GameRoot/UIRoot/Layer5/GuidePannel(Clone)";
        const string MAIN = "GameRoot/UIRoot/Layer0/MainPannel(Clone)/";
        const string HEAD = "GameRoot/UIRoot/Layer4/PlayerHeadUI/";
        const string TOAST = "GameRoot/UIRoot/Layer5/MsgBox(Clone)/Text_Msg";
        /// <summary>
        /// Null until the first Login; later Logins connect to the same server, so stored progress
        /// carries over.
        /// </summary>
        HomeServer __server;

        /// <summary>Logs "guest" in and runs to home; the first call starts a server where guest's guide progress is guideId.</summary>
        GameRoot Login(int guideId = 0)
        {
            // Only the first call writes guideId into the first player of a temporary copy of
            // players.json; the file next to the binaries stays unchanged for other tests.
            if (__server == null)
            {
                var players = JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "players.json")));
                players[0]["guideId"] = guideId;
                string file = Path.GetTempFileName();
                File.WriteAllText(file, players.ToString());
                __server = new HomeServer(file);
                // Start is given 0, and the scene then connects to whatever __server.port holds.
                __server.Start(0);
                // Stores guest under account_k in PlayerPrefs; Dispose deletes the key again.
                PlayerPrefs.SetString("account_k", "guest");
            }
            GameRoot root = SceneTests.Scene("\"connectIP\": \"127.0.0.1\", \"connectPort\": " + __server.port);
            Frames(() => root.currentState == GameState.GAME_HOME);
            // The condition is never true, so this always runs exactly three more frames.
            Frames(() => false, 3);
            return root;
        }

        static void Frames(Func<bool> until, int max = 300)
        {
            // Runs up to max frames of 0.03 s, each followed by 5 ms of real time. It returns
            // silently when max is reached, so a missed condition surfaces in the next assertion.
            for (int i = 0; i < max && !until(); i++)
            {
                EngineHost.Frame(0.03f);
                Thread.Sleep(5);
            }
        }

        static string TalkText()
        {
            return EngineHost.Find(TALK + "/Txt_Talk").GetComponent<TMPro.TextMeshProUGUI>().text;
        }

        /// <summary>Clicks a talk line to its end (completes the typing, then goes on); returns the line.</summary>
        static string ReadLine()
        {
            // Waits for the talk box; the first click completes the typing so the whole line can
            // be read, and the second moves the talk on.
            Frames(() => EngineHost.Find(TALK)?.activeInHierarchy == true);
            EngineHost.Click(TALK);
            string line = TalkText();
            EngineHost.Click(TALK);
            return line;
        }

        /// <summary>Waits until the finger points at the object at path, then clicks inside the guide's hole (not on the object).</summary>
        static void ClickHole(string path)
        {
            // Positions are compared exactly, and the null-conditional makes a missing target fail
            // the condition instead of throwing.
            Frames(() => EngineHost.Find(PANEL + "/Finger")?.activeInHierarchy == true && EngineHost.Find(PANEL + "/Finger").transform.position == EngineHost.Find(path)?.transform.position);
            // The test clicks ClickNode instead of the target, so the steps that follow only
            // advance if the guide acts on the hole's click.
            EngineHost.Click(PANEL + "/ClickNode");
        }

        public void Dispose()
        {
            // Runs after every test, even a failed one, so the next test starts without a saved
            // account, engine objects or a running server.
            PlayerPrefs.DeleteKey("account_k");
            EngineHost.Reset();
            __server?.Stop();
        }

        [Fact]
        public void AMaskingFingerTipLeavesOnlyItsNodeClickableAndGivesBackEachGraphicsOwnStateWhenHidden()
        {
            SceneTests.Scene("");
            EngineHost.Frame(0.03f);
            var screen = new GameObject("Screen").transform;
            // The test screen sits under the first UI layer, beside the game's own panels.
            screen.SetParent(GameRoot.instance.uiRoot.GetChild(0), false);
            Func<string, bool, UnityEngine.UI.Image> add = (name, raycastTarget) =>
            {
                var image = new GameObject(name).AddComponent<UnityEngine.UI.Image>();
                image.transform.SetParent(screen, false);
                image.raycastTarget = raycastTarget;
                return image;
            };
            UnityEngine.UI.Image button = add("Button", true), target = add("Target", false), label = add("Label", false);
            FingerTipUI tip = FingerTipUI.ShowTip(screen, "Target", true);
            // While the tip is shown, only Target takes raycasts: Button, which did, is switched
            // off, and Target, which did not, is switched on.
            Assert.Equal(new[] { false, true, false }, new[] { button.raycastTarget, target.raycastTarget, label.raycastTarget });
            tip.ShowUI(false);
            // Hiding gives each image back its own earlier value rather than one common value:
            // Button true again, Target and Label false.
            Assert.Equal(new[] { true, false, false }, new[] { button.raycastTarget, target.raycastTarget, label.raycastTarget });
        }

        [Fact]
        public void MatchStepPointsAtItsButtonAndClickingItCompletesTheGuideOnTheServer()
        {
            Login((int)GuideSystem.Step.MATCH);
            // Waits, at most 20 frames, until part of the line has been typed.
            Frames(() => TalkText().Length > 5, 20);
            // Mid-typing, the shown text is a prefix of the full line but not yet equal to it.
            Assert.StartsWith(TalkText(), "You are ready. Press Match to find a real battle!");
            Assert.NotEqual("You are ready. Press Match to find a real battle!", TalkText());
            Assert.Equal("You are ready. Press Match to find a real battle!", ReadLine());
            Frames(() => false, 5);
            Vector3 target = EngineHost.Find("GameRoot/UIRoot/Layer0/MainPannel(Clone)/PlayerFooterUI/Btn_Match").transform.position;
            Assert.Equal(target, EngineHost.Find(PANEL + "/ClickNode").transform.position);
            Assert.Equal(target, EngineHost.Find(PANEL + "/Finger").transform.position);

            ClickHole(MAIN + "PlayerFooterUI/Btn_Match");
            // Clicking through the hole completes the guide on the server, where guideId reaches
            // STEP_COUNT.
            Frames(() => __server.GetPlayer("guest").guideId == (int)GuideSystem.Step.STEP_COUNT);
            Frames(() => false, 1); // the click sent it at once; the guide's UI goes (Destroy) at the end of a frame
            Assert.True(GuideSystem.instance == null);
            Assert.Null(EngineHost.Find(PANEL));
            Assert.Null(EngineHost.Find(TALK));

            // Logging in again reads STEP_COUNT as guideStep and starts no guide.
            GameRoot again = Login();
            Assert.Equal((int)GuideSystem.Step.STEP_COUNT, again.gamePlayer.guideStep);
            Assert.True(GuideSystem.instance == null);
            Assert.Null(EngineHost.Find(TALK));
        }

        [Fact]
        public void BattleRuleTalksItsLinesThenMatchStepFollowsAndIsStored()
        {
            Login((int)GuideSystem.Step.BATTLE_RULE);
            // The battle rule step talks its first line and two more, then after three frames the
            // match step's line follows.
            Assert.Equal("In battle, two teams fight for the most points.", ReadLine());
            ReadLine();
            ReadLine();
            Frames(() => false, 3);
            Assert.Equal("You are ready. Press Match to find a real battle!", ReadLine());
            // A new login still finds MATCH stored and a running guide, since the match step was
            // never completed.
            Assert.Equal((int)GuideSystem.Step.MATCH, Login().gamePlayer.guideStep);
            Assert.True(GuideSystem.instance != null);
        }

        [Fact]
        public void ItemLevelUpLeadsThroughTheBackpackAndCompletesTheGuide()
        {
            const string PACK = "GameRoot/UIRoot/Layer1/BackPackUIMode(Clone)";
            Login((int)GuideSystem.Step.ITEM_LEVEL_UP);
            Assert.Equal("Items can be upgraded too. Open the backpack.", ReadLine());
            Frames(() => false, 5);
            Assert.Equal(new Vector3(100, -280, 0), EngineHost.Find(PANEL + "/Finger").transform.position);
            ClickHole(MAIN + "PlayerFooterUI/Btn_BackPack");
            Frames(() => false, 3);
            Assert.Equal("Here are your skill items. Upgrade one!", ReadLine());
            Frames(() => false, 5);
            Assert.True(EngineHost.Find(PANEL + "/Finger").activeInHierarchy);
            Assert.Equal(EngineHost.Find(PACK + "/Toggles/ToggleSkill").transform.position, EngineHost.Find(PANEL + "/Finger").transform.position);
            ClickHole(PACK + "/Toggles/ToggleSkill");
            // Leaving the backpack ends the guide, and a new login finds the step after
            // ITEM_LEVEL_UP stored.
            EngineHost.Click(PACK + "/Btn_Back");
            Frames(() => false, 3);
            Assert.True(GuideSystem.instance == null);
            Assert.Null(EngineHost.Find(TALK));
            Assert.Equal((int)GuideSystem.Step.ITEM_LEVEL_UP + 1, Login().gamePlayer.guideStep);
            Assert.True(GuideSystem.instance == null);
        }

        [Fact]
        public void TaskClaimedOnceAMatchIsRecordedThenTheRareKeyBoxOpensOnce()
        {
            const string TASK = "GameRoot/UIRoot/Layer1/QuestUIPanel(Clone)/";
            const string REWARD = "GameRoot/UIRoot/Layer5/CommonRewardPanel(Clone)";
            Login((int)GuideSystem.Step.TASK);
            Assert.Equal("Welcome! Let's look at your tasks first.", ReadLine());
            ClickHole(MAIN + "PlayerTopUI/Txt_PlayName");
            Frames(() => false, 1); // the task view asks the server at its Start
            Frames(() => EngineHost.Find("GameRoot/UIRoot/Layer5/Loading") == null);
            Assert.False(EngineHost.Find(TASK + "Obj_Unclaimed").activeSelf); // no match recorded yet
            EngineHost.Click(HEAD + "PanelBackMain");
            // A match is recorded directly on the server's player record, so when the panel opens
            // again the task can be claimed and the guide resumes with the claim line.
            __server.GetPlayer("guest").warCount = 1;
            EngineHost.Click(MAIN + "PlayerTopUI/Txt_PlayName");
            Assert.Equal("This task is done. Claim its reward!", ReadLine());
            ClickHole(TASK + "Obj_Unclaimed");
            ClickHole(HEAD + "PanelBackMain");
            Assert.True(EngineHost.Find(TASK + "Obj_Have").activeSelf);
            Assert.Equal("1600", MailTests.Text(HEAD + "PanelGold/Txt_Gold"));

            Assert.Equal("You got a rare key. Open the box!", ReadLine());
            ClickHole(MAIN + "Img_FruitRight");
            // Opening the box shows x50 in the reward panel; closing the panel moves the guide on
            // and stores HERO_LEVEL_UP on the server.
            Assert.Equal("x50", MailTests.Until(REWARD + "/tran_Parent/MallCurrencyUIItem(Clone)/txt_CurrencyNum", "x50"));
            EngineHost.Click(REWARD);
            Assert.Equal("Your hero levels up with experience. Open the backpack to see it.", ReadLine());
            Assert.Equal((int)GuideSystem.Step.HERO_LEVEL_UP, __server.GetPlayer("guest").guideId);
            // A second click on the box is refused with "Already claimed", and the gem text reads
            // 110.
            EngineHost.Click(MAIN + "Img_FruitRight");
            Assert.Equal("Already claimed", MailTests.Until(TOAST, "Already claimed"));
            Assert.Equal("110", MailTests.Text(HEAD + "PanelGem/Txt_Gem"));
        }

        [Fact]
        public void ShopStepBuysABoxThroughTheHoleAndABoxBeyondTheGoldIsRefused()
        {
            const string MALL = "GameRoot/UIRoot/Layer1/MallUIPanel(Clone)/";
            const string BOX = MALL + "scroll_BoxItem/MallBoxUIItem(Clone)/Panel (1)";
            const string PAY = "GameRoot/UIRoot/Layer4/PanelMallCurrency(Clone)/ButtonRightCost";
            const string RECEIVED = "GameRoot/UIRoot/Layer3/Panel_CommReceiveUI(Clone)/";
            Login((int)GuideSystem.Step.SHOP);
            Assert.Equal("Let's visit the shop.", ReadLine());
            ClickHole(MAIN + "PlayerFooterUI/ToggleShoppingImage");
            ClickHole(MALL + "ToggleBox/Image");
            ClickHole(BOX);
            ClickHole(MALL + "ButtonBuy");
            // The box costs 1000 gold, and gold reads 500 after the purchase, so the guest started
            // with 1500.
            Assert.Equal("1000", MailTests.Text(PAY + "/Txt_Cost"));
            ClickHole(PAY);
            Frames(() => EngineHost.Find(RECEIVED + "Content")?.transform.childCount == 2);
            Transform content = EngineHost.Find(RECEIVED + "Content").transform;
            // The two received rows come in order, the currency first and the skill item second,
            // each named by its kind, id and count.
            Assert.Equal(new[] { "currency#diamond#10", "skillItem#1011#1" }, new[] { content.GetChild(0).name, content.GetChild(1).name });
            Assert.Equal("Icon/Skill/101", content.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("500", MailTests.Text(HEAD + "PanelGold/Txt_Gold"));
            ClickHole(RECEIVED + "Btn_Close");
            ClickHole(MALL + "ButtonBack");
            Assert.Equal("Items can be upgraded too. Open the backpack.", ReadLine());
            Assert.Equal((int)GuideSystem.Step.ITEM_LEVEL_UP, __server.GetPlayer("guest").guideId);

            // Buying again after the guide: 1000 exceeds the 500 left, so the pay panel closes
            // with "Not enough gold" and the gold stays at 500.
            EngineHost.Click(MAIN + "PlayerFooterUI/ToggleShoppingImage");
            EngineHost.Click(MALL + "ToggleBox");
            EngineHost.Click(BOX);
            EngineHost.Click(MALL + "ButtonBuy");
            EngineHost.Click(PAY);
            Assert.Equal("Not enough gold", MailTests.Until(TOAST, "Not enough gold"));
            Assert.Null(EngineHost.Find(PAY));
            Assert.Equal("500", MailTests.Text(HEAD + "PanelGold/Txt_Gold"));
        }
    }
}
