/*
 * Plays short matches against the local HomeServer and checks the quest progress the server stores
 * for guest when a match ends. xUnit builds a new instance for each test, so each test has its own
 * server, and Dispose resets the engine and stops that server. Match must come first: it builds
 * the match, connects, logs guest in and starts the quests. Kill and the skill calls then drive
 * the fight, and Posted ends the match and polls the server for the stored progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.storm.message.general;
using GameServer;
using War;
using War.GameMode;
using Xunit;

namespace Game.Tests
{
    public class QuestTests : IDisposable
    {
        HomeServer __server = new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));
        WarLogic __logic;

        /// <summary>A match (WarModeTable id; heroes of players 0 and 2) whose client player 0 is guest, logged in on the server stand-in; quests started.</summary>
        WarLogic Match(int modeId, int hero)
        {
            // Mode 1 uses BossGameMode and every other mode uses TakeFlagGameMode; the given hero
            // goes to player 0, the client's player.
            __logic = BattleTests.Match(modeId, d => modeId == 1 ? new BossGameMode(d) : (WarGameMode)new TakeFlagGameMode(d), null, new[] { hero, 1001, 1001, 1002 });
            __server.Start(0);
            GameRoot.instance.constantDefine.connectIP = "127.0.0.1";
            GameRoot.instance.constantDefine.connectPort = __server.port;
            // The connection must succeed before the login is sent, and the login is sent before
            // the game starts so the end-of-match post has an account.
            Assert.True(GameRoot.instance.Connect());
            GameRoot.instance.SendData((int)new LoginRequest().cmd, new LoginRequest { account = "guest" }, false);
            GameWarSystem.GetWarSystem().OnStartGame(0);
            return __logic;
        }

        void Kill(int killer, int dead, bool heroSkill = false)
        {
            WarPlayer target = __logic.GetWarPlayerByIndex(dead);
            // A dead target is revived first, so every call scores a new kill.
            if (target.isDead) target.Relive(target.GetPosition());
            // Attacks repeat until the target dies, so the number of hits depends on the damage
            // values.
            while (!target.isDead)
            {
                if (heroSkill) __logic.logicActionManager.OnSkillAttack(__logic.warPlayerIndices[killer], target.index);
                else __logic.logicActionManager.OnAttack(__logic.warPlayerIndices[killer], target.index);
            }
        }

        /// <summary>Ends the match; the quest progress the server stored for guest.</summary>
        Dictionary<int, int> Posted()
        {
            GameWarSystem.GetWarSystem().OnGameEnd();
            Dictionary<int, int> conditions = null;
            // Polls for up to 200 × 10 ms; if nothing is stored in that time, the last, empty
            // result is returned.
            for (int i = 0; i < 200 && (conditions = __server.GetConditions("guest")).Count == 0; i++) Thread.Sleep(10);
            return conditions;
        }

        public void Dispose()
        {
            UnityEngine.EngineHost.Reset();
            __server.Stop();
        }

        [Fact]
        public void KillInAMatchRaisesItsQuestsAndTheServerStoresThemAtTheEnd()
        {
            Match(2, 1001);
            Kill(0, 2);
            // A single kill by player 0 raises quests 101, 102 and 104 by one each.
            Assert.Equal(new Dictionary<int, int> { { 101, 1 }, { 102, 1 }, { 104, 1 } }, Posted());
        }

        [Theory]
        [InlineData(1, 1001, new[] { 101, 102, 104, 119 })]
        [InlineData(2, 1002, new[] { 101, 103, 104 })]
        public void QuestsAreThoseOfTheModeAndTheClientsHero(int modeId, int hero, int[] posted)
        {
            Match(modeId, hero);
            Kill(0, 3);
            // The keys are sorted before the comparison, so the order of the expected arrays
            // matters.
            Assert.Equal(posted, new SortedSet<int>(Posted().Keys));
        }

        [Fact]
        public void ProgressStopsAtTheTargetAndFirstBloodIsOnlyTheMatchsFirstKill()
        {
            Match(2, 1001);
            Kill(2, 1);
            for (int i = 0; i < 7; i++) Kill(0, 3);
            // Player 2 took the first kill, so quest 101 never appears. Player 0's seven kills
            // give 104 a count of 7, while 102 stops at 5.
            Assert.Equal(new Dictionary<int, int> { { 102, 5 }, { 104, 7 } }, Posted());
        }

        [Theory]
        [InlineData(50, true)]
        [InlineData(30, false)]
        [InlineData(62, false)]
        public void HeroSkillRestoringItsHeroFromLowHPCountsTheRestoreQuest(int hp, bool counted)
        {
            WarPlayer hero = Match(1, 1005).GetWarPlayerByIndex(0);
            hero.hp = hp;
            Assert.True(hero.skillBag.FireSkill((int)SkillBag.SkillNode.Type.HERO_SKILL));     // the watermelon's transfiguration heals 10% of 120
            BattleTests.Walk(__logic, 3);
            // 10% of 120 is 12, e.g. 50 becomes 62.
            Assert.Equal(hp + 12, hero.hp);
            // Only hp 50 counts quest 120; 30 and 62 both fall outside the low-HP case.
            Assert.Equal(counted, Posted().ContainsKey(120));
        }

        [Theory]
        [InlineData(100, true)]
        [InlineData(160, false)]
        public void TwoHeroSkillKillsAreADoubleKillOnlyWithinTheRowsSeconds(int framesBetween, bool counted)
        {
            Match(2, 1004);
            Kill(0, 2, true);
            // 100 frames is 10 s and falls inside the window; 160 frames is 16 s and falls outside
            // it.
            BattleTests.Walk(__logic, framesBetween);                                   // 0.1 s frames; row 113 allows 15 s
            Kill(0, 3, true);
            Assert.Equal(counted, Posted().ContainsKey(113));
        }

        [Fact]
        public void HeroSkillHitsCountEveryTargetTheyHit()
        {
            WarPlayer hero = Match(1, 1002).GetWarPlayerByIndex(0);
            hero.OnSkillHitTargetRoleCount(3);                                          // as an area attackor reports one hit on three
            hero.OnSkillHitTargetRoleCount(2);
            // The two reports add up to 3 + 2 = 5 for quest 109.
            Assert.Equal(5, Posted()[109]);
        }

        [Fact]
        public void SoulLinkItemLinksTheNearestTeammateAndAnEnemyOnTheLinkGivesHimItsAttackAndCountsTheQuest()
        {
            Match(2, 1001);
            WarPlayer self = __logic.GetWarPlayerByIndex(0), mate = __logic.GetWarPlayerByIndex(1), enemy = __logic.GetWarPlayerByIndex(2);
            self.SetPosition(new UnityEngine.Vector3(0, 0, 0));
            mate.SetPosition(new UnityEngine.Vector3(6, 0, 0));
            enemy.SetPosition(new UnityEngine.Vector3(3, 0, 0.5f));                 // on the link, not on its line's end
            __logic.GetWarPlayerByIndex(3).SetPosition(new UnityEngine.Vector3(3, 0, 20));
            // Skill 1071 is pushed as a common skill item; the mate at distance 6 is the nearest
            // teammate, and player 3 is placed 20 away, off the link.
            self.PushSkillItemNode((int)WarPlayer.SkillItemType.COMMON_SKILL, Table.GameTableManager.instance.GetTable<Table.SkillTable>().indexMap[1071]);
            Assert.True(self.skillBag.FireSkill((int)SkillBag.SkillNode.Type.FIRESKILL));
            BattleTests.Walk(__logic, 10);
            // The enemy on the link gives its initial attack to the mate and loses the same
            // amount, while the caster's attack is unchanged.
            Assert.Equal(enemy.initAttack, mate.additionAttack);
            Assert.Equal(-enemy.initAttack, enemy.additionAttack);
            Assert.Equal(0, self.additionAttack);
            Assert.Equal(1, Posted()[121]);
        }
    }
}
