/*
 * Runs whole matches in which robot-controlled players act on their own, and checks the results
 * through event handlers that each test subscribes to. Each test builds a match with
 * BattleTests.Match. Its callback marks players as robots and then creates the game mode. The test
 * then steps WarLogic.Run frame by frame and asserts on what the handlers recorded and on player
 * or boss state.
 */
using System.Collections.Generic;
using UnityEngine;
using War;
using War.GameMode;
using Xunit;

namespace Game.Tests
{
    public class RobotTests
    {
        [Fact]
        public void RobotPlayerTakesTheEnemyFlagHomeOnItsOwn()
        {
            // Player 0 is marked as a robot inside the callback before the mode is constructed, so
            // the mode is created with that flag already set.
            WarLogic logic = BattleTests.Match(2, d => { d.totalUserInfo[0].robort = true; return new TakeFlagGameMode(d); });
            var mode = (TakeFlagGameMode)logic.warGameMode;
            var planted = new List<int>();
            // The handler is attached before any frame runs, so every flag win in the 300 frames
            // is recorded as the winning player's index.
            mode.flagLogic.flagWinHandler += (flag, player) => planted.Add(player);
            for (int f = 0; f < 300; f++) logic.Run();
            Assert.Equal(new List<int> { 0 }, planted);
            Assert.True(logic.GetWarPlayerByIndex(2).hp < logic.GetWarPlayerByIndex(2).maxHP);    // hit on its way
        }

        [Fact]
        public void RobotsSummonTheBossWhichChasesAndHitsEnemies()
        {
            WarLogic logic = BattleTests.Match(1, d => { d.totalUserInfo[0].robort = d.totalUserInfo[1].robort = true; return new BossGameMode(d); });
            var mode = (BossGameMode)logic.warGameMode;
            // The loop stops as soon as the boss reaches NORMAL, with 400 frames as the upper
            // limit.
            for (int f = 0; f < 400 && mode.bossLogic.currentState != BossGameMode.BossLogic.State.NORMAL; f++) logic.Run();
            WarRole boss = logic.warRoles[mode.bossLogic.bossRoleIndex];
            Assert.Equal(0, boss.camp);
            var hits = new List<int>();
            // The handlers on the two enemy players 2 and 3 record the source index of every hit
            // they take, so the boss's own index must show up among them.
            for (int p = 2; p < 4; p++) logic.GetWarPlayerByIndex(p).roleHitDamageHandler += (source, damage, dest, crit) => hits.Add(source);
            BattleTests.Walk(logic, 60, null, null, new Vector3(3, 0, 0), new Vector3(3, 0, 1));    // the enemies come near
            Assert.Contains(boss.index, hits);
            Assert.NotEqual(Vector3.zero, boss.GetPosition());
        }
    }
}
