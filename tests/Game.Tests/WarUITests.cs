/*
 * Checks war screens against live logic. The first four facts go home through WarTests.Home and
 * click into a match. They then read logic state, or inject events such as a kill or a boss start
 * and death, and compare the UI objects found at their scene paths. The last three build a battle
 * directly with BattleTests.Match and drive a single UI piece by hand: kill banners, event banners
 * or the minimap. Banner facts step frames and record each change of what is shown, with "-" for
 * hidden, then compare the whole sequence.
 */
using System.Collections.Generic;
using GameServer;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using War;
using War.GameMode;
using War.UI;
using Xunit;

namespace Game.Tests
{
    public class WarUITests
    {
        const string UI = "GameRoot/UIRoot/";

        /// <summary>
        /// Reads the legacy UI Text at a scene path.
        /// </summary>
        static string Text(string path) { return EngineHost.Find(path).GetComponent<Text>().text; }

        [Fact]
        public void TalentsChosenForTheHeroArePlayedByTheTalentUIAndInForceFromTheStart()
        {
            GameRoot root = WarTests.Home(out HomeServer server);
            // One talent choice per level, set on the server before the match is clicked so the
            // match starts with them.
            server.GetPlayer("guest").heroes[0].talentList = new List<string> { "1", "0", "2" };
            try
            {
                EngineHost.Click("GameRoot/UIRoot/Layer0/MainPannel(Clone)/PlayerFooterUI/Btn_FlagMatch");
                // The null-conditional chain keeps the condition false until the war system, its
                // client mode and its player all exist.
                Assert.True(WarTests.Frames(() => GameWarSystem.GetWarSystem()?.clientMode?.clientPlayer?.currentTalentCount == 0));
                var clientMode = GameWarSystem.GetWarSystem().clientMode;
                var buffs = Table.GameTableManager.instance.GetTable<Table.BuffTable>();
                List<int> talents = clientMode.clientPlayer.GetTanlentBuffIndices();
                int[] chosen = { 1, 0, 2 };
                for (int level = 0; level < 3; level++)
                {
                    // The config for a level is the chosen column of that level's row: level 0
                    // with choice 1 reads talentLevelIndices[0][1]. The buff in force and the
                    // talent UI icon must both match it.
                    int configIndex = clientMode.modeConfig.talentLevelIndices[level][chosen[level]];
                    Assert.Equal(configIndex, GameWarSystem.GetMainLogic().bufferManager.bufferPool[talents[level]].configIndex);
                    Assert.Equal(buffs.configs[configIndex].icon, EngineHost.Find(UI + "Layer0/TianfuNew(Clone)/Talent" + level + "/tianfu(Clone)/tianfudi").GetComponent<Image>().sprite.name);
                }
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void KillInARunningMatchShowsInTheScorePanelAndTheKillBanner()
        {
            GameRoot root = WarTests.Home(out HomeServer server);
            server.warServer.frameSeconds = 0.066;                         // real time: the robots have not met yet
            try
            {
                EngineHost.Click("GameRoot/UIRoot/Layer0/MainPannel(Clone)/PlayerFooterUI/Btn_Match");
                Assert.True(WarTests.Frames(() => GameWarSystem.GetWarSystem()?.clientMode?.isUIEnable == true));
                WarLogic logic = GameWarSystem.GetMainLogic();
                WarPlayer self = GameWarSystem.GetWarSystem().clientMode.clientPlayer, enemy = logic.GetWarPlayerByIndex(3);
                // Takes all of the enemy's hp, credited to this player, which makes a kill without
                // waiting for combat.
                logic.logicActionManager.OnSubHP(enemy.index, self.index, enemy.hp);
                // Opens the team panel, whose rows and score are then read.
                EngineHost.Click(UI + "Layer0/FlagMainInfo2(Clone)/Btn_TeamInfo");
                Assert.Equal("1", Text(UI + "Layer1/TeamInfo(Clone)/Self/Player0/Kills"));
                Assert.Equal("0", Text(UI + "Layer1/TeamInfo(Clone)/Enemy/Player0/Kills"));
                // The kill raised team 0's score, and the panel and the HUD button must both show
                // that same value.
                string score = ((BossGameMode)logic.warGameMode).teamScore[0].ToString();
                Assert.NotEqual("0", score);
                Assert.Equal(score, Text(UI + "Layer1/TeamInfo(Clone)/SelfScore"));
                Assert.Equal(score, Text(UI + "Layer0/FlagMainInfo2(Clone)/Btn_TeamInfo/SelfScore"));
                // The dead enemy's row shows its revive marker.
                Assert.True(EngineHost.Find(UI + "Layer1/TeamInfo(Clone)/Enemy/Player0/Hero/Revive").activeSelf);
                Assert.Equal("Icon/Hero/1001", EngineHost.Find(UI + "Layer3/KillAnimation(Clone)/uiKillHeroIcon").GetComponent<Image>().sprite.name);
                Assert.Equal("x1", EngineHost.Find(UI + "Layer3/KillAnimation(Clone)/uiText").GetComponent<TextMeshProUGUI>().text);
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void DoubleScoreTipsStandOverTheEnemiesHeadsWhileTheBossLives()
        {
            GameRoot root = WarTests.Home(out HomeServer server);
            server.warServer.frameSeconds = 0.066;
            try
            {
                EngineHost.Click("GameRoot/UIRoot/Layer0/MainPannel(Clone)/PlayerFooterUI/Btn_Match");
                Assert.True(WarTests.Frames(() => GameWarSystem.GetWarSystem()?.clientMode?.isUIEnable == true));
                WarLogic logic = GameWarSystem.GetMainLogic();
                var mode = (BossGameMode)logic.warGameMode;
                WarPlayer self = GameWarSystem.GetWarSystem().clientMode.clientPlayer;
                // Counts DoubleScoreTip objects, inactive ones included, that sit directly under a
                // "_head" bone of any player of the given camp.
                int Tips(int camp)
                {
                    int count = 0;
                    for (int i = 0; i < logic.warPlayerIndices.Length; i++)
                        if (logic.GetWarPlayerByIndex(i).camp == camp)
                            foreach (Transform t in logic.GetWarPlayerByIndex(i).roleActor.GetRoleTransform().GetComponentsInChildren<Transform>(true))
                                if (t.name.StartsWith("DoubleScoreTip") && t.parent.name.EndsWith("_head")) count++;
                    return count;
                }
                mode.bossLogic.StartBoss(self.camp);
                // 1 - camp is the other side, which takes camps 0 and 1.
                Assert.Equal((3, 0), (Tips(1 - self.camp), Tips(self.camp)));          // three enemies
                mode.bossLogic.OnRoleDead(self.index, mode.bossLogic.bossRoleIndex);
                // One frame lets the UI react to the boss's death before the tips are counted
                // again.
                EngineHost.Frame(0.05f);
                Assert.Equal(0, Tips(1 - self.camp));
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void HomeMatchChoiceShowsTheHerosSkillsAndItsModeCellStartsThatMatch()
        {
            GameRoot root = WarTests.Home(out HomeServer server);
            try
            {
                const string CHOICE = "GameRoot/UIRoot/Layer0/MainPannel(Clone)/MatchChoice/";
                // The second child of the skills row is the hero's skill, shown with its icon and
                // not toggleable.
                Transform heroSkill = EngineHost.Find(CHOICE + "Skills").transform.GetChild(1);
                Assert.Equal("Icon/Skill/11", heroSkill.Find("Icon").GetComponent<Image>().sprite.name);
                Assert.False(heroSkill.GetComponent<Toggle>().interactable);
                EngineHost.Click(CHOICE + "Modes/Mode2");
                Assert.True(WarTests.Frames(() => GameWarSystem.GetWarSystem()?.clientMode is War.ClientMode.TakeFlagClientMode));
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void KillBannersPlayOneAfterAnotherInKillOrder()
        {
            // Four heroes, 1001 to 1004, by player index.
            WarLogic logic = BattleTests.Match(1, d => new BossGameMode(d), null, new[] { 1001, 1002, 1003, 1004 });
            var banners = new KillAnimationLogic();
            banners.OnInit(0, logic, logic.warGameMode.killSystem);
            // The second argument's hero is the one drawn as dead, so the two kills should show
            // 1003 and then 1002.
            logic.KillRole(logic.warPlayerIndices[0], logic.warPlayerIndices[2]);
            logic.KillRole(logic.warPlayerIndices[3], logic.warPlayerIndices[1]);
            var shown = new List<string>();
            // 80 frames of 0.05 s give 4 s; a state is recorded only when it differs from the
            // last, so the list is the order of banners, with "-" once the banner hides.
            for (int i = 0; i < 80; i++)
            {
                EngineHost.Frame(0.05f);
                GameObject banner = EngineHost.Find(UI + "Layer3/KillAnimation(Clone)");
                string icon = banner.activeSelf ? banner.transform.Find("uiDeadHeroIcon").GetComponent<Image>().sprite.name : "-";
                if (shown.Count == 0 || shown[shown.Count - 1] != icon) shown.Add(icon);
            }
            Assert.Equal(new[] { "Icon/Hero/1003", "Icon/Hero/1002", "-" }, shown);
        }

        [Fact]
        public void EventBannersWaitTheirTurnByTypeAndTheEightyPercentHintComesOnce()
        {
            WarLogic logic = BattleTests.Match(1, d => new BossGameMode(d));
            var mode = (BossGameMode)logic.warGameMode;
            WarEventShowUI ui = WarEventShowUI.Create();
            ui.Init(mode);
            // The boss-start event is fired before the double-score event, yet the expected order
            // shows double score first, so display follows the UI's ranking of event types, not
            // call order.
            mode.forthcomingGameEndHandler(0);
            mode.bossStartHandler(-1, 1);
            mode.scoreExternalTimeHandler();
            // Integer division: with a max score of 1000 the enemy team reaches 800, the 80%
            // threshold.
            mode.teamScoreChangedHandler(1, mode.bossConfig.maxScore * 8 / 10);
            // Our own team at full score adds no further text after the enemy hint, which is what
            // the "once" in the test name checks.
            mode.teamScoreChangedHandler(0, mode.bossConfig.maxScore);
            var shown = new List<string>();
            // 300 frames of 0.05 s, 15 s, long enough for every queued banner to play and the
            // panel to hide.
            for (int i = 0; i < 300; i++)
            {
                EngineHost.Frame(0.05f);
                string text = ui.showObject.activeSelf ? ui.uiText.text : "-";
                if (shown.Count == 0 || shown[shown.Count - 1] != text) shown.Add(text);
            }
            Assert.Equal(new[] { "The battle ends soon", "Double score!", "The enemy boss has come", "The enemy is close to victory", "-" }, shown);
        }

        [Fact]
        public void MinimapShowsAnEnemyOnlyAliveAndWithinAFriendsEyeRadiusPlusTheEnemysRadius()
        {
            // Index 2 carries hero 2001, so its minimap node is the one whose icon is
            // Icon/Hero/2001.
            WarLogic logic = BattleTests.Match(1, d => new BossGameMode(d), null, new[] { 1001, 1002, 2001, 1002 });
            TinyMapUI map = TinyMapUI.Create();
            map.Init(logic, 0);
            GameObject node = null;
            foreach (Transform t in map.uiNodeTransfrom)
                if (t.GetChild(0).GetComponent<Image>().sprite?.name == "Icon/Hero/2001") node = t.gameObject;
            WarPlayer enemy = logic.GetWarPlayerByIndex(2);
            // The other two players are placed far off, so only player 0 at the origin can see the
            // enemy.
            logic.GetWarPlayerByIndex(1).SetPosition(new Vector3(-30, 0, 0));
            logic.GetWarPlayerByIndex(3).SetPosition(new Vector3(30, 0, 30));
            logic.GetWarPlayerByIndex(0).SetPosition(Vector3.zero);
            // Moves the enemy along x, runs one logic step, and reports whether its node is shown.
            bool Seen(float x)
            {
                enemy.SetPosition(new Vector3(x, 0, 0));
                logic.Run();
                return node.activeSelf;
            }
            // 9.5 is beyond 8 + 1.2 = 9.2 from player 0, so the enemy is hidden.
            Assert.False(Seen(9.5f));
            Assert.True(Seen(9f));                                      // eye 8 + the enemy's radius 1.2
            logic.KillRole(logic.warPlayerIndices[0], enemy.index);
            // Once dead, the enemy stays hidden even at 5 units, well inside the radius.
            Assert.False(Seen(5f));
        }
    }
}
