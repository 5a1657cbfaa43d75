/*
 * Exercises item and skill attackors inside a running war logic. Each test builds a match through
 * SkillTests' Match helper, which is imported statically together with its other helpers. It then
 * starts an attackor by firing an item or skill, or by adding a terrain node, runs frames through
 * BattleTests.Walk and asserts on hp, buffs, skill slots or handler counts. A null nodeData.List
 * is read throughout as the attackor having left its list, and a non-null one as it still being
 * live.
 */
using System.Linq;
using Table;
using UnityEngine;
using War;
using War.AttackorScript;
using War.AttackorScript.Bullet;
using Xunit;
using static Game.Tests.SkillTests;

namespace Game.Tests
{
    public class AttackorTests
    {
        [Fact]
        public void LobbedBulletLandsOnTheTargetsSpotAndHurtsTheEnemiesThere()
        {
            // Hp is checked after four frames and again after six, so the impact is expected on
            // frame five or six; players 2 and 3 each lose 10 while player 1 keeps 100.
            WarLogic logic = Match(null, 0, 4, 4, 5.2f);
            At(logic, 1, 4, -15);
            Assert.True(FireItem(logic, 1041));
            BattleTests.Walk(logic, 4);
            Assert.Equal(100, P(logic, 2).hp);                          // still flying
            BattleTests.Walk(logic, 2);
            Assert.Equal(new[] { 100, 90, 90 }, new[] { P(logic, 1).hp, P(logic, 2).hp, P(logic, 3).hp });
        }

        [Fact]
        public void HealItemSkipsFullRolesAndHealsTheHurtOneAndSkillItemGivesItsSkill()
        {
            WarLogic logic = Match(null, 0, 3.6f, 10, 20);
            // The heal is built from SkillTerrainItemTable row 3001, with -1 for both last
            // arguments, and added by hand instead of fired, at (3, 0, -16), the spot player 0 is
            // later steered to.
            var heal = logic.skillManager.CreateSkillTerrainAttackor(GameTableManager.instance.GetTable<SkillTerrainItemTable>().indexMap[3001], -1, -1);
            heal.position = new Vector3(3, 0, -16);
            logic.skillManager.AddSkillNode(heal);
            // OnSubHP takes the victim first and the source second, the same order the BattleTests
            // kills use, so player 0 loses 50 hp to player 2 and becomes the hurt role the heal
            // must find.
            logic.logicActionManager.OnSubHP(P(logic, 0).index, P(logic, 2).index, 50);
            BattleTests.Walk(logic, 3);
            Assert.NotNull(heal.nodeData.List);                         // full-HP teammate on it
            // Only player 0 gets a target, so he alone walks onto the heal; within ten frames it
            // must bring him to 80 hp and take itself out of its list.
            BattleTests.Walk(logic, 10, new Vector3(3, 0, -16));
            Assert.Equal(80, P(logic, 0).hp);
            Assert.Null(heal.nodeData.List);

            Assert.True(FireItem(logic, 1051));                         // drops a skill pickup where he stands
            BattleTests.Walk(logic, 2);
            // Slot 2 of player 0's skill bag must then hold the config index of skill 1021.
            Assert.Equal(Skill(1021), P(logic, 0).skillBag.skillNodes[2].skillConfigIndex);
        }

        [Fact]
        public void TrapIgnoresTheCastersCampAndBuffsTheFirstEnemyOnIt()
        {
            WarLogic logic = Match(null, 0, 0, 10, 20);
            Assert.True(FireItem(logic, 1011));
            // The trap is the newest attackor, so it is the last entry of skillAttackorPool right
            // after the fire.
            SkillAttackor trap = logic.skillManager.skillAttackorPool.Last();
            BattleTests.Walk(logic, 5);
            // After five frames with nobody moved the trap is still live; it is used up only once
            // player 2 has been put on it.
            Assert.NotNull(trap.nodeData.List);
            At(logic, 2, 0.5f);
            BattleTests.Walk(logic, 2);
            Assert.Null(trap.nodeData.List);
            Assert.NotEqual(-1, Buff(logic, 4120, 2));
            Assert.Equal(-1, Buff(logic, 4120, 0));
        }

        [Fact]
        public void TimerBombExplodesAfterItsTimeOnEnemiesAroundIt()
        {
            WarLogic logic = Match(null, 0, -1, 10, 20);
            Assert.True(FireItem(logic, 1031));
            At(logic, 0, -5);
            At(logic, 2, 0.5f);
            At(logic, 3, 1.5f);
            // Twenty frames pass with no damage, then three more must bring the blast: players 2
            // and 3 drop to 70 while 0 and 1 keep 100.
            BattleTests.Walk(logic, 20);
            Assert.Equal(100, P(logic, 2).hp);                          // ticking 2 s
            BattleTests.Walk(logic, 3);
            Assert.Equal(new[] { 100, 100, 70, 70 }, Enumerable.Range(0, 4).Select(p => P(logic, p).hp).ToArray());
        }

        [Fact]
        public void SkillDamageEffectReportsHowManyEnemiesItHit()
        {
            WarLogic logic = Match(null, 0, 1, 4, 5);
            int hits = 0;
            // The handler keeps only the last count it receives, so hits ends as the count of the
            // latest hitting effect: two, matching the 10 hp lost by players 2 and 3.
            P(logic, 0).skillHitTargetCountHandler += n => hits = n;
            Assert.True(FireItem(logic, 1063));
            BattleTests.Walk(logic, 3);
            Assert.Equal(2, hits);
            Assert.Equal(new[] { 100, 90, 90 }, new[] { P(logic, 1).hp, P(logic, 2).hp, P(logic, 3).hp });
        }

        [Fact]
        public void BulletHittingOnItsLastFrameIsRemovedOnceWithoutCancel()
        {
            // Player 0 plays hero 1002 and the rest 1001; the bullet is taken as the last pool
            // entry two frames after the fire of skill slot 1.
            WarLogic logic = Match(new[] { 1002, 1001, 1001, 1001 }, 0, -4, 7.5f, 30);
            Assert.True(P(logic, 0).skillBag.FireSkill(1));
            BattleTests.Walk(logic, 2);
            var bullet = (SkillBulletAttackor)logic.skillManager.skillAttackorPool.Last();
            int cancels = 0, hits = 0;
            bullet.cancelHandler += i => cancels++;
            bullet.hitTargetRoleHandler += (i, role) => hits++;
            BattleTests.Walk(logic, 6);
            // Over six frames the bullet must report exactly one hit and no cancel and leave its
            // list, so a hit on its last frame is neither removed twice nor turned into a cancel.
            Assert.Equal(new[] { 1, 0 }, new[] { hits, cancels });
            Assert.Null(bullet.nodeData.List);
        }
    }
}
