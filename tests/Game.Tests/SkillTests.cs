/*
 * Tests each hero skill and item skill on a four-player boss-mode match. Players 0 and 1 are on
 * one camp and players 2 and 3 on the other. Match places them along z = -16, and every test lays
 * out those x positions to decide who is in range. P, At, Skill, Buff and FireItem are shared
 * helpers: Skill and Buff turn table ids into table indices through indexMap, and Buff gives -1
 * when the player lacks that buff. Tests fire through the player's SkillBag and step frames with
 * BattleTests.Walk, then check HP, buffs, positions and skill node states.
 */
using System.Linq;
using Table;
using UnityEngine;
using War;
using War.GameMode;
using Xunit;

namespace Game.Tests
{
    public class SkillTests
    {
        /// <summary>A boss-mode match with these heroes (players 0,1 camp 0; 2,3 camp 1), all standing at z = -16 at the given x.</summary>
        internal static WarLogic Match(int[] heroes, params float[] xs)
        {
            // When heroes is null, all four players use hero 1001; xs must supply at least four x
            // values, one per player.
            WarLogic logic = BattleTests.Match(1, d => new BossGameMode(d), null, heroes ?? new[] { 1001, 1001, 1001, 1001 });
            for (int p = 0; p < 4; p++) At(logic, p, xs[p]);
            return logic;
        }

        internal static WarPlayer P(WarLogic logic, int player) { return logic.GetWarPlayerByIndex(player); }
        internal static void At(WarLogic logic, int player, float x, float z = -16) { P(logic, player).SetPosition(new Vector3(x, 0, z)); }
        internal static int Skill(int id) { return GameTableManager.instance.GetTable<SkillTable>().indexMap[id]; }
        /// <summary>
        /// FindBuffer is looked up by buff table index and the role index of the player.
        /// </summary>
        internal static int Buff(WarLogic logic, int id, int player) { return logic.bufferManager.FindBuffer(GameTableManager.instance.GetTable<BuffTable>().indexMap[id], P(logic, player).index); }

        /// <summary>Gives player 0 the item skill with this id and fires it.</summary>
        internal static bool FireItem(WarLogic logic, int skillId)
        {
            // The item is pushed into player 0's item slot and then fired as the FIRESKILL node.
            // The result is false when the skill cannot fire, and the item is then kept.
            P(logic, 0).PushSkillItemNode((int)WarPlayer.SkillItemType.COMMON_SKILL, Skill(skillId));
            return P(logic, 0).skillBag.FireSkill((int)SkillBag.SkillNode.Type.FIRESKILL);
        }

        [Fact]
        public void CommonAttackDartsAtTheNearestEnemyHurtsAndRepelsItOrReportsAMiss()
        {
            // Player 0 is at x 0, its teammate at -4, and the enemies at 2.5 and 20, so the dart
            // goes to player 2 and takes its HP from 100 to 90.
            WarLogic logic = Match(null, 0, -4, 2.5f, 20);
            int ok = 0, fail = 0;
            P(logic, 0).roleDartOKHandler += targets => ok += targets.Count;
            P(logic, 0).roleDartFailHandler += role => fail++;
            Assert.True(P(logic, 0).skillBag.FireSkill(0));
            BattleTests.Walk(logic, 3);
            Assert.Equal(90, P(logic, 2).hp);
            Assert.NotEqual(-1, Buff(logic, 4102, 2));
            Assert.Equal(new[] { 1, 0 }, new[] { ok, fail });
            // With enemy 2 moved to x 30, both enemies are far away, so the next dart counts as a
            // miss instead of a hit.
            At(logic, 2, 30);
            BattleTests.Walk(logic, 8);
            Assert.True(P(logic, 0).skillBag.FireSkill(0));
            BattleTests.Walk(logic, 5);
            Assert.Equal(new[] { 1, 1 }, new[] { ok, fail });
        }

        [Fact]
        public void HornetJumpsOntoItsTargetStingsAroundAndKillsResetItsCooldown()
        {
            WarLogic logic = Match(new[] { 1003, 1001, 1001, 1001 }, 0, -4, 5, 20);
            int hits = 0;
            P(logic, 0).skillHitTargetCountHandler += n => hits += n;
            Assert.True(P(logic, 0).skillBag.FireSkill(1));
            BattleTests.Walk(logic, 12);
            // The caster ends within 0.1 of the enemy's spot (5, 0, -16), showing that it jumped
            // onto its target.
            Assert.True(Vector3.Distance(P(logic, 0).GetPosition(), new Vector3(5, 0, -16)) < 0.1f);   // landed
            Assert.Equal(91, P(logic, 2).hp);
            Assert.Equal(1, hits);
            Assert.Equal(SkillBag.SkillNode.State.CD, P(logic, 0).skillBag.GetHeroSkillNode().state);
            // Killing the target with 1000 damage moves the hero skill from CD straight back to
            // FIRE_ENABLE.
            logic.logicActionManager.OnSubHP(P(logic, 2).index, P(logic, 0).index, 1000);
            Assert.Equal(SkillBag.SkillNode.State.FIRE_ENABLE, P(logic, 0).skillBag.GetHeroSkillNode().state);
        }

        [Fact]
        public void AntChargesToItsTargetAndKnocksDownTheEnemiesThere()
        {
            WarLogic logic = Match(null, 0, -4, 4, 20);
            Assert.True(P(logic, 0).skillBag.FireSkill(1));
            BattleTests.Walk(logic, 10);
            Assert.True(Vector3.Distance(P(logic, 0).GetPosition(), new Vector3(4, 0, -16)) < 0.1f);
            Assert.Equal(90, P(logic, 2).hp);
            Assert.NotEqual(-1, Buff(logic, 4120, 2));
        }

        [Fact]
        public void CricketMarksAnEnemyAndTheSecondCastDetonatesItShorteningTheCooldown()
        {
            WarLogic logic = Match(new[] { 1004, 1001, 1001, 1001 }, 0, -4, 4, 20);
            SkillBag bag = P(logic, 0).skillBag;
            // The first cast marks player 2 and leaves the node in MULTIPLY, waiting for the
            // second cast; that second cast removes the mark.
            Assert.True(bag.FireSkill(1));
            Assert.NotEqual(-1, Buff(logic, 4113, 2));
            Assert.Equal(SkillBag.SkillNode.State.MULTIPLY, bag.GetHeroSkillNode().state);
            BattleTests.Walk(logic, 5);
            Assert.True(bag.FireSkill(1));
            Assert.Equal(-1, Buff(logic, 4113, 2));
            BattleTests.Walk(logic, 1);
            Assert.Equal(92, P(logic, 2).hp);
            Assert.Equal(SkillBag.SkillNode.State.CD, bag.GetHeroSkillNode().state);
            // The remaining cooldown is checked to be under 9 after detonation.
            Assert.True(bag.GetHeroSkillNode().time < 9);
        }

        [Fact]
        public void SpiderShootsAWebForwardThatHurtsAndBindsTheFirstEnemy()
        {
            WarLogic logic = Match(new[] { 1002, 1001, 1001, 1001 }, 0, -4, 3, 20);
            int hits = 0;
            P(logic, 0).skillHitTargetCountHandler += n => hits += n;
            Assert.True(P(logic, 0).skillBag.FireSkill(1));
            BattleTests.Walk(logic, 5);
            // Player 2 at x 3 takes 12 damage, while player 3 at x 20 keeps 100 HP, so only the
            // first enemy is hit.
            Assert.Equal(100 - 12, P(logic, 2).hp);
            Assert.NotEqual(-1, Buff(logic, 4112, 2));
            Assert.Equal(1, hits);
            Assert.Equal(100, P(logic, 3).hp);
        }

        [Fact]
        public void WatermelonSwapsTheCommonAttackWhileItsBuffLasts()
        {
            WarLogic logic = Match(new[] { 1005, 1001, 1001, 1001 }, 0, -4, 4, 8);
            SkillBag bag = P(logic, 0).skillBag;
            Assert.True(bag.FireSkill(1));
            // While the buff runs, the common attack node uses skill 2 instead of skill 1; after
            // 81 frames it is back to skill 1 and the hero skill is in CD.
            Assert.Equal(Skill(2), bag.GetCommonAttackNode().skillConfigIndex);
            Assert.Equal(SkillBag.SkillNode.State.RUNNING, bag.GetHeroSkillNode().state);
            BattleTests.Walk(logic, 81);
            Assert.Equal(Skill(1), bag.GetCommonAttackNode().skillConfigIndex);
            Assert.Equal(SkillBag.SkillNode.State.CD, bag.GetHeroSkillNode().state);
        }

        [Fact]
        public void GlowwormStacksItsBuffToTheMaxLayer()
        {
            WarLogic logic = Match(new[] { 1006, 1001, 1001, 1001 }, 0, -4, 4, 8);
            SkillBag bag = P(logic, 0).skillBag;
            var glowworm = (War.SkillScript.GlowwormLogic)bag.GetHeroSkillNode().skillScriptLogic;
            // Each of three casts is followed by 31 frames; the layer count is below the maximum
            // before each cast and reaches it only after the third.
            for (int i = 0; i < 3; i++)
            {
                Assert.False(glowworm.IsMaxBuffLayerCount());
                Assert.True(bag.FireSkill(1));
                BattleTests.Walk(logic, 31);
            }
            Assert.True(glowworm.IsMaxBuffLayerCount());
        }

        [Fact]
        public void ItemSkillPlacesItsTerrainItemAtTheCasterAndIsUsedUp()
        {
            WarLogic logic = Match(null, 0, -4, 4, 8);
            Assert.True(FireItem(logic, 1031));
            // The last entry in the attackor pool is the newest one, the bomb just placed.
            var bomb = logic.skillManager.skillAttackorPool.Last();
            Assert.IsType<War.AttackorScript.Trap.TimerBombAttackor>(bomb);
            Assert.Equal(P(logic, 0).GetPosition(), bomb.position);
            Assert.Empty(P(logic, 0).currentSkillItems);
            // Slot 2 of the bag is the item node, and it is cleared together with the item list
            // once the item is used.
            Assert.Null(P(logic, 0).skillBag.skillNodes[2]);
        }

        [Fact]
        public void TargetRoleBulletItemNeedsAnEnemyInRangeThenHomesOnIt()
        {
            // The teammate at x 2 is in range and the enemies at 20 and 30 are not, so the first
            // attempt fails and the item stays in the list.
            WarLogic logic = Match(null, 0, 2, 20, 30);
            Assert.False(FireItem(logic, 1021));                           // only a teammate in range: kept
            Assert.Single(P(logic, 0).currentSkillItems);
            At(logic, 2, 6);
            // After enemy 2 moves to x 6, firing slot 2 uses the kept item; the bullet hurts only
            // the enemy (90) and not the teammate (100).
            Assert.True(P(logic, 0).skillBag.FireSkill(2));
            BattleTests.Walk(logic, 6);
            Assert.Equal(90, P(logic, 2).hp);
            Assert.Equal(100, P(logic, 1).hp);
            Assert.Empty(P(logic, 0).currentSkillItems);
        }

        [Fact]
        public void SkillWaitsForItsCooldownAndDeadRolesCannotFire()
        {
            WarLogic logic = Match(new[] { 1002, 1001, 1001, 1001 }, 0, -4, 20, 30);
            SkillBag bag = P(logic, 0).skillBag;
            // A second cast straight after the first is refused. After 2 frames the node is in CD,
            // and 61 frames in total are still not enough.
            Assert.True(bag.FireSkill(1));
            Assert.False(bag.FireSkill(1));
            BattleTests.Walk(logic, 2);
            Assert.Equal(SkillBag.SkillNode.State.CD, bag.GetHeroSkillNode().state);
            BattleTests.Walk(logic, 59);
            Assert.False(bag.FireSkill(1));
            BattleTests.Walk(logic, 1);
            // After one more frame (62 in all) the caster is killed and cannot fire; once Relive
            // runs, the same cast succeeds.
            logic.logicActionManager.OnSubHP(P(logic, 0).index, P(logic, 2).index, 1000);
            Assert.False(bag.FireSkill(1));
            P(logic, 0).Relive(new Vector3(0, 0, -16));
            Assert.True(bag.FireSkill(1));
        }
    }
}
