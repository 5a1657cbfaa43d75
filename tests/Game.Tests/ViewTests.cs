/*
 * Checks the visual side of a match. Here WarLogic is built with an ActorFactory, so bullets,
 * buffs, traps and roles get view objects, and the client UI flag is turned on. Run alternates one
 * logic frame with one 0.1 s engine frame, so logic and view move forward together. Tests find
 * view objects by their instance names through EngineHost to check models, effects, HP bars and
 * fillers as frames pass. The helpers P, At and FireItem come from SkillTests through the static
 * using.
 */
using System;
using System.Linq;
using Table;
using UnityEngine;
using UnityEngine.UI;
using War;
using War.Actor.Impl;
using War.AttackorScript.Bullet;
using War.GameMode;
using Xunit;
using static Game.Tests.SkillTests;

namespace Game.Tests
{
    public class ViewTests
    {
        /// <summary>A boss-mode match drawn by the ActorFactory, seen by player 0; players stand at z = -16 at the given x.</summary>
        static WarLogic Match(params float[] xs)
        {
            // Passing an ActorFactory is what makes the match create view actors; all four players
            // use hero 1001.
            WarLogic logic = BattleTests.Match(1, d => new BossGameMode(d), null, new[] { 1001, 1001, 1001, 1001 }, new ActorFactory());
            for (int p = 0; p < 4; p++) At(logic, p, xs[p]);
            GameWarSystem.GetWarSystem().clientMode.isUIEnable = true;
            return logic;
        }

        /// <summary>Logic frames, each followed by a view frame of the same length.</summary>
        static void Run(WarLogic logic, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                logic.Run();
                EngineHost.Frame(0.1f);
            }
        }

        static SkillBulletAttackor Bullet(WarLogic logic)
        {
            // The newest bullet in the pool is the one fired last.
            return logic.skillManager.skillAttackorPool.OfType<SkillBulletAttackor>().Last();
        }

        [Fact]
        public void SkillBulletGetsAnActorThatFliesToItsTargetAndGoesOnTheHitWhileTheHPBarFollows()
        {
            WarLogic logic = Match(0, -4, 6, 30);
            Assert.True(FireItem(logic, 1021));
            Run(logic, 2);
            // Two frames after firing, the bullet has a ModelBulletActor, and its model moves
            // toward larger x, toward the enemy at x 6.
            Assert.IsType<ModelBulletActor>(Bullet(logic).bulletActor);
            GameObject model = EngineHost.Find("bullets.unity3d#line(Clone)");
            float x = model.transform.position.x;
            Run(logic, 1);
            Assert.True(model.transform.position.x > x);
            Run(logic, 4);
            Assert.Equal(90, P(logic, 2).hp);
            Assert.Null(EngineHost.Find("bullets.unity3d#line(Clone)"));
            Assert.NotNull(EngineHost.Find("effects.unity3d#bullethit(Clone)"));
            // The fill of 0.9 is player 2's HP of 90 out of 100, compared to 3 decimals; the bar's
            // x of 6 matches that player's position.
            Assert.Equal(0.9f, EngineHost.Find("GameRoot/UIRoot/Layer0/RoleHP2/HP").GetComponent<Image>().fillAmount, 3);
            Assert.Equal(6, EngineHost.Find("GameRoot/UIRoot/Layer0/RoleHP2").transform.position.x, 3);
        }

        [Fact]
        public void FactoryMakesTheBulletActorOfTheModelType()
        {
            WarLogic logic = Match(0, -4, 6, 30);
            Assert.True(FireItem(logic, 1041));
            Run(logic, 2);
            Assert.IsType<ParabolaBulletActor>(Bullet(logic).bulletActor);
            Run(logic, 2);
            Assert.True(EngineHost.Find("bullets.unity3d#lob(Clone)").transform.position.y > 0);
            for (int i = 0; i < 20 && EngineHost.Find("bullets.unity3d#lob(Clone)") != null; i++) Run(logic, 1);
            Assert.Null(EngineHost.Find("bullets.unity3d#lob(Clone)"));
            Assert.NotNull(EngineHost.Find("effects.unity3d#lobland(Clone)"));
            // When asked for model type 2, CreateBulletActor gives null.
            Assert.Null(((ActorFactory)logic.actorFactory).CreateBulletActor(logic, Bullet(logic).nodeData.Value, 2));
        }

        [Fact]
        public void FactoryMakesTheBuffActorOfTheModelType()
        {
            WarLogic logic = Match(0, -4, 6, 30);
            var buff = new BuffLogic { config = new BuffTable.Config { modelRes = "-1" }, roleIndex = 1 };
            Type[] types = { typeof(SimpleBuffActor), typeof(ThunderStormActor), typeof(TransfigurationActor), typeof(CricketBuffActor), typeof(RangeScaleBuffActor),
                typeof(CowwebBuffActor), typeof(GlowwormBuffActor), typeof(SneakBuffActor), typeof(TranslateBuffActor) };
            // Model types 0 to 8 give the buff actor types in array order, and type 9
            // (types.Length) gives null.
            for (int t = 0; t < types.Length; t++) Assert.IsType(types[t], logic.actorFactory.CreateBuffActor(logic, buff, t));
            Assert.Null(logic.actorFactory.CreateBuffActor(logic, buff, types.Length));
        }

        [Fact]
        public void TeleportBuffShowsItsEffectOnTheHeroAndTheClientsFillerForItsKeepTime()
        {
            WarLogic logic = Match(0, -4, 6, 30);
            // The buff is added directly through the buffer manager for role 0 and 0 without
            // casting a skill.
            int buffIndex = logic.bufferManager.AddBuffer(GameTableManager.instance.GetTable<BuffTable>().indexMap[4002], 0, 0);
            Run(logic, 1);
            Assert.IsType<TranslateBuffActor>(logic.bufferManager.bufferPool[buffIndex].buffActor);
            Assert.NotNull(EngineHost.Find("roles.unity3d#hero1001(Clone)/B_body/effects.unity3d#translate(Clone)"));
            Run(logic, 7);
            // After 8 frames the filler reads 0.53 to 2 decimals; by frame 16 the effect is gone
            // and the filler is hidden.
            Assert.Equal(0.53f, EngineHost.Find("GameRoot/UIRoot/Layer1/TranslateFiller(Clone)/uiFill").GetComponent<Image>().fillAmount, 2);
            Run(logic, 8);
            Assert.Null(EngineHost.Find("roles.unity3d#hero1001(Clone)/B_body/effects.unity3d#translate(Clone)"));
            Assert.False(EngineHost.Find("GameRoot/UIRoot/Layer1/TranslateFiller(Clone)").activeSelf);
        }

        [Fact]
        public void TimerBombShowsItsTrapThatAnEnemyTriggersAndThenItsExplosion()
        {
            // Enemy 2 stands at x 0.5, next to the bomb that FireItem places at the caster's x 0.
            WarLogic logic = Match(0, -4, 0.5f, 30);
            Assert.True(FireItem(logic, 1031));
            Run(logic, 2);
            GameObject bomb = EngineHost.Find("items.unity3d#item3013(Clone)");
            Assert.Equal("03", bomb.GetComponentInChildren<Spine.Unity.SkeletonAnimation>().AnimationName);
            // After 14 frames the trap model is gone but there is no explosion yet; by frame 24
            // the explosion is shown and player 2 is at 70 HP.
            Run(logic, 12);
            Assert.Null(EngineHost.Find("items.unity3d#item3013(Clone)"));
            Assert.Null(EngineHost.Find("effects.unity3d#explode(Clone)"));
            Run(logic, 10);
            Assert.NotNull(EngineHost.Find("effects.unity3d#explode(Clone)"));
            Assert.Equal(70, P(logic, 2).hp);
        }

        [Fact]
        public void MatchEndEndsTheRunningBuffsAndLeavesNoBuffOrBulletView()
        {
            WarLogic logic = Match(0, -4, 6, 30);
            // The buff is added between players 2 and 3 so that its end handler can be watched
            // during the match.
            int buffIndex = logic.bufferManager.AddBuffer(GameTableManager.instance.GetTable<BuffTable>().indexMap[4112], P(logic, 2).index, P(logic, 3).index);
            string ends = "";
            logic.bufferManager.bufferPool[buffIndex].scriptLogic.timeEndHandler += () => ends += "end";
            Assert.True(FireItem(logic, 1021));
            Run(logic, 2);
            Assert.NotNull(EngineHost.Find("effects.unity3d#cobweb(Clone)"));
            Assert.NotNull(EngineHost.Find("bullets.unity3d#line(Clone)"));
            // After Destroy and one more view frame, the buff's end handler has run once ("end",
            // not "endend") and no cobweb or bullet model is left.
            logic.Destroy();
            EngineHost.Frame(0.1f);
            Assert.Equal("end", ends);
            Assert.Null(EngineHost.Find("effects.unity3d#cobweb(Clone)"));
            Assert.Null(EngineHost.Find("bullets.unity3d#line(Clone)"));
        }

        static bool HitEffectOn(WarLogic logic, int player)
        {
            // The check searches every transform under the role's root for a skill-hit effect
            // instance.
            return P(logic, player).roleActor.GetRoleTransform().GetComponentsInChildren<Transform>().Any(t => t.name == "effects.unity3d#skillhit(Clone)");
        }

        [Fact]
        public void DartShowsTheSkillHitEffectOnTheEnemyItHitsForItsKeepTime()
        {
            // The dart hits player 2 at x 2.5 but not player 3 at x 4; the effect is gone by frame
            // 9.
            WarLogic logic = Match(0, -4, 2.5f, 4);
            Assert.True(P(logic, 0).skillBag.FireSkill(0));
            Run(logic, 3);
            Assert.True(HitEffectOn(logic, 2));
            Assert.False(HitEffectOn(logic, 3));
            Run(logic, 6);
            Assert.False(HitEffectOn(logic, 2));
        }
    }
}
