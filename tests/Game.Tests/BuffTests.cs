/*
 * Tests buff behaviour in a live boss match. The match is built by BattleTests' Match helper and
 * advanced with its Walk helper. Each test adds buffs to the match's bufferManager by table id,
 * steps the match, then checks player state (speed and defence percentages, HP, shield, sneak,
 * movement lock) or the pool entry's isRemoved flag. The static helpers Boss, Buff and P are
 * shared by all tests. Player 0 is the hero that takes talents; players 2 and 3 serve as targets
 * and damage sources.
 */
using System.Collections.Generic;
using Table;
using UnityEngine;
using War;
using War.BuffScript;
using War.GameMode;
using Xunit;
using static Game.Tests.BattleTests;

namespace Game.Tests
{
    public class BuffTests
    {
        /// <summary>
        /// Builds a boss match and passes each string to player 0 as a talent number before
        /// returning it. int.Parse throws on a non-numeric string, and with no arguments the hero
        /// keeps all its talent points, three in a fresh match.
        /// </summary>
        static WarLogic Boss(params string[] talents)
        {
            WarLogic logic = Match(1, d => new BossGameMode(d));
            foreach (string talent in talents) P(logic, 0).AddTalent(int.Parse(talent));    // what the talent UI's input does
            return logic;
        }

        /// <summary>
        /// Turns a buff table id into the index that AddBuffer and FindBuffer expect, looked up
        /// through the table's indexMap.
        /// </summary>
        static int Buff(int id) { return GameTableManager.instance.GetTable<BuffTable>().indexMap[id]; }

        static WarPlayer P(WarLogic logic, int i) { return logic.GetWarPlayerByIndex(i); }

        [Fact]
        public void SpeedBuffInARunningMatchSpeedsTheHeroForItsKeepTimeThenEnds()
        {
            WarLogic logic = Boss();
            WarPlayer hero = P(logic, 0);
            Walk(logic, 10);
            // AddBuffer returns the buff's slot in bufferPool, which later assertions read to see
            // whether it was removed; the hero is both source and target.
            int buff = logic.bufferManager.AddBuffer(Buff(4202), hero.index, hero.index);
            Walk(logic, 1);                                                 // starts after the roles ran
            Vector3 start = hero.GetPosition();
            Walk(logic, 10, new Vector3(0, 0, 30));
            Assert.Equal(0.3f, hero.additionSpeedPercent.toRoundFloat(), 3);
            // The base distance for these ten steps is 4 units; with additionSpeedPercent at 0.3
            // it becomes 4 × 1.3 = 5.2, compared to one decimal place.
            Assert.Equal(4 * 1.3f, Vector3.Distance(start, hero.GetPosition()), 1);
            // Thirty steps have run since AddBuffer (1 + 10 + 19), past the buff's keep time, so
            // it must be removed and its 0.3 taken back off the hero.
            Walk(logic, 19, new Vector3(0, 0, 30));
            Assert.True(logic.bufferManager.bufferPool[buff].isRemoved);
            Assert.Equal(0f, hero.additionSpeedPercent.toRoundFloat());
        }

        [Fact]
        public void BuffStartsOnTheNextRunRefreshesWhenAddedAgainAndEndsNormallyOrBroken()
        {
            WarLogic logic = Boss();
            WarPlayer hero = P(logic, 0);
            int buff = logic.bufferManager.AddBuffer(Buff(4202), hero.index, hero.index);
            BuffScriptLogic script = logic.bufferManager.bufferPool[buff].scriptLogic;
            Assert.IsType<AddRoleSpeedScript>(script);
            // No Walk has run yet, so the speed is not applied when AddBuffer is called, only once
            // the match runs.
            Assert.Equal(0f, hero.additionSpeedPercent.toRoundFloat());
            string ends = "";
            // Both handlers append to one string, so the test can tell which ending fired and how
            // often.
            script.timeEndHandler += () => ends += "end";
            script.timeBreakEndHandler += () => ends += "break";
            Walk(logic, 20);
            // Adding the same buff to the same target while it is active returns the existing pool
            // slot rather than a new one.
            Assert.Equal(buff, logic.bufferManager.AddBuffer(Buff(4202), hero.index, hero.index));
            Walk(logic, 20);
            // Added at step 0 and refreshed at step 20, the buff is still active at step 40, past
            // the 30 steps that ended it in the previous test, so the refresh restarted its keep
            // time.
            Assert.Equal(0.3f, hero.additionSpeedPercent.toRoundFloat(), 3);   // refreshed, counted once
            Walk(logic, 10);
            // Only the normal ending fired; the break handler stayed silent because the buff ran
            // out on its own.
            Assert.Equal("end", ends);
            Assert.Equal(0f, hero.additionSpeedPercent.toRoundFloat());

            // A fresh copy after the timed end; only a break handler is hooked on this script, so
            // each further word in ends comes from one handler call.
            script = logic.bufferManager.bufferPool[logic.bufferManager.AddBuffer(Buff(4202), hero.index, hero.index)].scriptLogic;
            script.timeBreakEndHandler += () => ends += "break";
            Walk(logic, 1);
            // Removing the buff by hand before its keep time runs out counts as a broken end,
            // appending "break" after the earlier "end", and still takes the speed back.
            logic.bufferManager.RemoveBuffer(logic.bufferManager.FindBuffer(Buff(4202), hero.index));
            Assert.Equal("endbreak", ends);
            Assert.Equal(0f, hero.additionSpeedPercent.toRoundFloat());
        }

        [Fact]
        public void RepelPushesItsTargetAlongItsForwardWhileTheTargetCannotMove()
        {
            WarLogic logic = Boss();
            WarPlayer target = P(logic, 2);
            Vector3 start = target.GetPosition();
            int ended = 0;
            target.roleEndDartRepelHandler += r => ended++;
            // Player 0 is the source of the repel and player 2 its target.
            int buff = logic.bufferManager.AddBuffer(Buff(4102), P(logic, 0).index, target.index);
            ((RepelStateScript)logic.bufferManager.bufferPool[buff].scriptLogic).forward = new Vector3(0, 0, 1);
            // The forward direction is set on the script before the first Walk because the buff
            // only starts on the next run; with (0, 0, 1) the push goes along +z.
            Walk(logic, 1);
            Assert.False(target.roleStateManager.IsActionEnable(ActionDisableTable.ActionType.MOVE));
            // Two more steps finish the push: the target ends 1.5 units further along z with x
            // unchanged, the end handler fired once, and moving is enabled again.
            Walk(logic, 2, null, null, start + new Vector3(10, 0, 0));
            Assert.Equal(1, ended);
            Assert.Equal(start.z + 1.5f, target.GetPosition().z, 2);
            Assert.Equal(start.x, target.GetPosition().x, 2);
            Assert.True(target.roleStateManager.IsActionEnable(ActionDisableTable.ActionType.MOVE));
        }

        [Fact]
        public void HolyShieldAbsorbsDamageAndBreaksWhenUsedUp()
        {
            WarLogic logic = Boss();
            WarPlayer hero = P(logic, 0);
            int buff = logic.bufferManager.AddBuffer(Buff(5014), hero.index, hero.index);
            Walk(logic, 1);
            // OnSubHP takes the damaged player first and the source second; this 20 is fully
            // absorbed, so HP stays at maximum and the shield survives.
            logic.logicActionManager.OnSubHP(hero.index, P(logic, 2).index, 20);
            Assert.Equal(hero.maxHP, hero.hp);
            Assert.False(logic.bufferManager.bufferPool[buff].isRemoved);
            // The second 20 uses up the shield and the hero loses 10, so the shield held 30 in all
            // (20 + 10) before it broke and left shieldValue at 0.
            logic.logicActionManager.OnSubHP(hero.index, P(logic, 2).index, 20);
            Assert.Equal(hero.maxHP - 10, hero.hp);
            Assert.True(logic.bufferManager.bufferPool[buff].isRemoved);
            Assert.Equal(0, hero.shieldValue);
        }

        [Fact]
        public void InfectionHurtsOverTimeAndSpreadsToNearTeammatesOnce()
        {
            WarLogic logic = Boss();
            WarPlayer a = P(logic, 2), b = P(logic, 3);
            // Player 0 infects player 2; player 3 is the teammate the infection is expected to
            // reach.
            logic.bufferManager.AddBuffer(Buff(4205), P(logic, 0).index, a.index);
            Walk(logic, 11);
            Assert.Equal(a.maxHP - 4, a.hp);                                // at start and after 1 s
            Assert.NotEqual(-1, logic.bufferManager.FindBuffer(Buff(4205), b.index));
            // FindBuffer returns -1 when the target lacks the buff, so player 3 carries the
            // infection and has lost two hits of 2.
            Assert.Equal(b.maxHP - 2 * 2, b.hp);
        }

        [Fact]
        public void TalentPointsFromTheStartBecomeTheChosenBuffsThroughTheInput()
        {
            WarLogic logic = Boss();
            WarPlayer hero = P(logic, 0);
            // A fresh boss match gives the hero three talent points.
            Assert.Equal(3, hero.currentTalentCount);
            hero.AddTalent(2);
            hero.AddTalent(0);
            // Two AddTalent calls spend two points at once, but the chosen buffs only show after
            // the next Walk, as checked below.
            Assert.Equal(2, hero.currentUsedTalent);
            Assert.Equal(1, hero.currentTalentCount);
            Walk(logic, 1);
            Assert.Equal(0.1f, hero.additionDefencePercent.toRoundFloat(), 3);      // level 1 option 2: speed and defence
            Assert.Equal(0.1f, hero.additionSpeedPercent.toRoundFloat(), 3);
            hero.AddTalent(3);
            Walk(logic, 1);
            // A third choice gives the hero three talent buffs and spends its last point; player 1
            // has none, so talents stay with the player who chose them.
            Assert.Equal(3, hero.GetTanlentBuffIndices().Count);
            Assert.Equal(0, hero.currentTalentCount);
            Assert.Equal(0, P(logic, 1).GetTanlentBuffIndices().Count);
        }

        [Fact]
        public void DartTalentsAddDamageHealPerEnemyHitAndShortenTheCooldown()
        {
            WarLogic logic = Boss("1", "1", "2");                           // +3 dart damage, -0.2 s dart cooldown, +5 HP per enemy hit
            WarPlayer hero = P(logic, 0), enemy = P(logic, 2);
            // The enemy stands 2 units from the hero while player 3 is moved far off, so the
            // attack can hit only one enemy and the heal is counted once.
            hero.SetPosition(new Vector3(0, 0, -16));
            enemy.SetPosition(new Vector3(2, 0, -16));
            P(logic, 3).SetPosition(new Vector3(20, 0, 16));
            // Hurting the hero by 20 first leaves room for the heal to show as a rise in HP.
            logic.logicActionManager.OnSubHP(hero.index, enemy.index, 20);
            Walk(logic, 1);
            Assert.True(hero.skillBag.FireSkill((int)SkillBag.SkillNode.Type.COMMON_ATTACK));
            Walk(logic, 5);
            // After five steps the enemy has lost 13, the dart's damage including the talents'
            // bonus, and the hero stands at maximum − 20 + 5.
            Assert.Equal(enemy.maxHP - 13, enemy.hp);
            Assert.Equal(hero.maxHP - 20 + 5, hero.hp);
            Walk(logic, 1);
            // One more step and the common attack can fire again, which depends on the talent's
            // shorter cooldown.
            Assert.Equal(SkillBag.SkillNode.State.FIRE_ENABLE, hero.skillBag.GetCommonAttackNode().state);
        }

        [Fact]
        public void EveryTalentBuffUnhooksAndTakesBackWhatItAddedWhenItEndsOrIsRemoved()
        {
            WarLogic logic = Boss();
            WarPlayer hero = P(logic, 0);
            var talents = new List<int>();
            // Adds every buff config whose scriptType is above 500 to the hero and keeps their
            // pool slots.
            foreach (BuffTable.Config config in GameTableManager.instance.GetTable<BuffTable>().configs)
                if (config.scriptType > 500) talents.Add(logic.bufferManager.AddBuffer(Buff(config.id), hero.index, hero.index));
            Walk(logic, 1);
            // After one Walk, roleDartOKHandler has been hooked, so the null checks below mean the
            // hooks were undone rather than never made.
            Assert.NotNull(hero.roleDartOKHandler);
            // The last buff is removed by hand and the rest are ended through Destroy, so both
            // ways of ending are checked against the same hooks and additions.
            logic.bufferManager.RemoveBuffer(talents[talents.Count - 1]);
            logic.bufferManager.Destroy();                                 // the match's end ends the rest by time
            Assert.Null(hero.roleDartOKHandler);
            Assert.Null(hero.roleDarttedRepelHandler);
            Assert.Null(hero.roleDartFailHandler);
            Assert.Null(hero.fireSkillHandler);
            Assert.Null(hero.roleHPChangedHandler);
            Assert.Null(logic.warGameMode.killSystem.killRoleCompleteHandler);
            Assert.Equal(0f, hero.skillBag.dartAdditionDistance.toRoundFloat());
            Assert.Equal(0f, hero.skillBag.dartAdditionRange.toRoundFloat());
            Assert.Equal(0, hero.additionDartAttack);
        }

        [Fact]
        public void GrassHidesAHeroFromTheEnemyUntilSneakShowRevealsIt()
        {
            WarLogic logic = Boss();
            WarPlayer hero = P(logic, 2);
            // Player 2 takes the buff that sets isSneak after the next run.
            logic.bufferManager.AddBuffer(Buff(4003), hero.index, hero.index);
            Walk(logic, 1);
            Assert.True(hero.isSneak);
            // The second buff is added with an extra true argument; while it is active the hero is
            // visible.
            int show = logic.bufferManager.AddBuffer(Buff(4001), hero.index, hero.index, true);
            Walk(logic, 1);
            Assert.False(hero.isSneak);
            // RemoveBuffer takes effect at once: with no further Walk the hero is hidden again.
            logic.bufferManager.RemoveBuffer(show);
            Assert.True(hero.isSneak);
        }
    }
}
