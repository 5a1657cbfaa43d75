/*
 * Drives whole matches of the war logic without a client. Match builds a two-against-two game in a
 * chosen mode, with a do-nothing view unless a real actor factory is given, and Walk runs frames
 * while steering players toward points. The tests then read the mode's scores, states and handler
 * calls, or the players' positions, hp and buffs. Since Match sets logicElapse to 0.1, frame
 * counts convert to time at ten frames a second, so the 100 frames before the flowers are 10 s.
 * Match and Walk are internal and static and are also used by AttackorTests.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Table;
using UnityEngine;
using Utils;
using War;
using War.Actor;
using War.GameMode;
using Xunit;

namespace Game.Tests
{
    public class BattleTests
    {
        /// <summary>A view that shows nothing: every actor the factory makes is a do-nothing proxy.</summary>
        public class NullView : DispatchProxy
        {
            /// <summary>
            /// A method that returns an interface gets a new NullView proxy, so chained calls on
            /// the view keep landing on do-nothing objects; value types come back as their zero
            /// value, and everything else, void included, as null.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args)
            {
                Type type = method.ReturnType;
                if (type.IsInterface) return DispatchProxy.Create(type, typeof(NullView));
                return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }
        }

        /// <summary>A match of two teams of two (players 0,1 camp 0; 2,3 camp 1) in the mode with this WarModeTable id (heroes by player, default 1001/1002).</summary>
        internal static WarLogic Match(int modeId, Func<WarGameMode.ModeData, WarGameMode> create, Func<GameObject> map = null, int[] heroes = null, War.Actor.Impl.ActorFactory view = null)
        {
            // Every frame count in these tests assumes this logicElapse of 0.1 s.
            SceneTests.Scene("\"logicElapse\": 0.1");
            if (view != null) EngineHost.Frame(0);                  // GameRoot starts (login state) before the war state is set
            var war = new GameWarSystem();
            GameRoot.instance.currentGameState = war;
            var roles = GameTableManager.instance.GetTable<RoleTable>();
            var data = new WarGameMode.ModeData
            {
                configIndex = GameTableManager.instance.GetTable<WarModeTable>().indexMap[modeId],
                teamCamps = new WarGameMode.TeamInfo[2],
                totalUserInfo = new WarGameMode.UserInfo[4]
            };
            for (int c = 0; c < 2; c++)
            {
                // Camp c holds players 2c and 2c+1, e.g. camp 1 holds players 2 and 3; both camps
                // get skill groups 101 to 104.
                data.teamCamps[c] = new WarGameMode.TeamInfo { teamPlayerIndices = new[] { 2 * c, 2 * c + 1 }, teamSkillGroupIdArray = new[] { 101, 102, 103, 104 } };
                // Without heroes, player 2c+i plays role 1001+i, so players 0 and 2 play 1001 and
                // players 1 and 3 play 1002; with it, heroes[p] is player p's role.
                for (int i = 0; i < 2; i++)
                    data.totalUserInfo[2 * c + i] = new WarGameMode.UserInfo { camp = c, level = 1, configIndex = roles.indexMap[heroes == null ? 1001 + i : heroes[2 * c + i]], skillGroup0 = 101, skillGroup1 = 102, skillGroupLevelMap = new Dictionary<int, int>() };
            }
            // The client mode is made only with a real view, because only then is the client
            // player set on it below.
            if (view != null) war.clientMode = new War.ClientMode.FlagWarMode(data.configIndex, 0);
            // With no view the factory is a NullView proxy of IActorFactory, and with no map the
            // WarScene gets null.
            war.mainLogic = new WarLogic(create(data), 7, view ?? (IActorFactory)DispatchProxy.Create(typeof(IActorFactory), typeof(NullView)), new WarScene(map == null ? null : map()));
            war.mainLogic.StartGame();
            war.mainLogic.InitTalents();                            // as WarNetMode does after the quests start
            // Player 0 is stored as the client mode's clientPlayer and his index is passed to the
            // view.
            if (view != null) view.SetClientPlayerChanged((war.clientMode.clientPlayer = war.mainLogic.GetWarPlayerByIndex(0)).index);
            return war.mainLogic;
        }

        /// <summary>Runs frames, steering each player to his target (by player index; none or null = stand).</summary>
        internal static void Walk(WarLogic logic, int frames, params Vector3?[] targets)
        {
            for (int f = 0; f < frames; f++)
            {
                // p is a position in warPlayerIndices for GetWarPlayerByIndex, unlike the role
                // indices warPlayerIndices[p] that OnSubHP and FindBuffer take.
                for (int p = 0; p < logic.warPlayerIndices.Length; p++)
                {
                    WarPlayer player = logic.GetWarPlayerByIndex(p);
                    // A player with no target gets his own position, so d is zero and he stops.
                    Vector3 d = (p < targets.Length && targets[p] != null ? targets[p].Value : player.GetPosition()) - player.GetPosition();
                    // Within 0.3 of the target counts as arrived; otherwise the heading is
                    // Atan2(x, z) in degrees from +z toward +x: d = (0, 0, 1) gives 0, (1, 0, 0)
                    // gives 90 and (-1, 0, 0) gives -90.
                    if (d.magnitude < 0.3f) player.navAgent.Stop();
                    else player.navAgent.Move(new FFloat((float)(Math.Atan2(d.x, d.z) * 180 / Math.PI)));
                }
                // One Run per frame, after every player's steering for that frame is set.
                logic.Run();
            }
        }

        /// <summary>
        /// A point on the ground plane, y = 0.
        /// </summary>
        static Vector3 V(float x, float z) { return new Vector3(x, 0, z); }

        [Fact]
        public void BossModeFlowersSummonTheBossKillsScoreAndTimeEndsTheMatch()
        {
            WarLogic logic = Match(1, d => new BossGameMode(d));
            var mode = (BossGameMode)logic.warGameMode;
            int bossCamp = -1, winCamp = -2, forthcoming = -1, ends = 0, endTime = 0;
            mode.bossStartHandler += (role, camp) => bossCamp = camp;
            mode.gameEndHandler += camp => { winCamp = camp; ends++; endTime = mode.currentTime.toInt(); };
            mode.forthcomingGameEndHandler += camp => forthcoming = camp;

            Walk(logic, 100);                                           // flowers appear after 10 s
            // Only players 0 and 1 get targets; players 2 and 3 stand.
            Walk(logic, 60, V(-4, 6), V(4, 6));                         // camp 0 takes two flowers
            Assert.Equal(0, bossCamp);
            Assert.Equal(2 + 2 + 10, mode.teamScore[0]);                // two flowers, the boss
            Assert.Equal(BossGameMode.BossLogic.State.RELIVING, mode.bossLogic.currentState);
            Walk(logic, 31, V(-12, -2), V(-12, 0));                     // back home, away from the flowers
            Assert.Equal(BossGameMode.BossLogic.State.NORMAL, mode.bossLogic.currentState);

            // Player 2 dies to player 0, so the kill counts for camp 0.
            logic.logicActionManager.OnSubHP(logic.warPlayerIndices[2], logic.warPlayerIndices[0], 1000);
            Assert.Equal(14 + 3, mode.teamScore[0]);                    // kill, +1 while the boss lives
            Assert.Equal(1, mode.killSystem.playerNodes[0].playerKillNum);
            Assert.Equal(1 + 1 + 5 + 3, mode.playersScore[0]);          // own share of two flowers and the boss, the kill

            // So far 100 + 60 + 31 = 191 frames have run; 3000 more reach 319.1 s, past the 300 s
            // end, so the end must have fired exactly once, at 300 s.
            Walk(logic, 3000);
            Assert.Equal(0, forthcoming);
            Assert.Equal(0, winCamp);
            Assert.Equal(1, ends);
            Assert.Equal(300, endTime);
            Assert.Equal(BossGameMode.State.END, mode.state);
        }

        [Fact]
        public void TakeFlagModePlayerCarriesTheEnemyFlagHomeUntilMaxScore()
        {
            WarLogic logic = Match(2, d => new TakeFlagGameMode(d));
            var mode = (TakeFlagGameMode)logic.warGameMode;
            int winCamp = -2;
            var scores = new List<int>();
            mode.campWinHandler += (camp, score) => scores.Add(camp * 10 + score);
            mode.gameEndHandler += camp => winCamp = camp;

            // Only player 0 is steered; each round takes 300 frames, 30 s.
            for (int round = 0; round < mode.config.maxScore; round++)
            {
                Walk(logic, 100, V(16, 0));                             // to the enemy flag, taken in 10 frames
                Walk(logic, 200, V(-16, 0));                            // home, then 100 frames to plant it
            }
            // campWinHandler stores camp * 10 + score, so camp 0's points read 1, 2, ...,
            // maxScore, and any point of camp 1 would show as 11 or more.
            Assert.Equal(System.Linq.Enumerable.Range(1, mode.config.maxScore), scores);
            Assert.Equal(mode.config.maxScore, mode.playersScore[0]);
            Assert.Single(logic.GetWarPlayerByIndex(0).currentSkillItems);   // picked the skill item at midfield
            Assert.Equal(0, winCamp);
            Assert.Equal(AbstractCommonMode.State.END, mode.state);
        }

        [Fact]
        public void CarrierDeathDropsTheFlagWhereHeFellForATeammateToCarryHome()
        {
            WarLogic logic = Match(2, d => new TakeFlagGameMode(d));
            var mode = (TakeFlagGameMode)logic.warGameMode;
            Walk(logic, 80, V(16, 0));
            Walk(logic, 25, V(0, 0));                                   // carrying the flag to midfield
            // Player 0's position is taken just before player 2 kills him, the spot where the flag
            // is expected to lie.
            Vector3 fell = logic.GetWarPlayerByIndex(0).GetPosition();
            logic.logicActionManager.OnSubHP(logic.warPlayerIndices[0], logic.warPlayerIndices[2], 1000);
            // The null keeps player 0 still while player 1 walks to that spot.
            Walk(logic, 60, null, fell);                                // the teammate picks it up there
            Walk(logic, 200, null, V(-16, 0));
            Assert.Equal(1, mode.teamScore[0]);
            // The point goes to player 1, who carried the flag home, not to player 0, who took it
            // first.
            Assert.Equal(new[] { 0, 1, 0, 0 }, mode.playersScore);
            Assert.InRange(Vector3.Distance(fell, V(16, 0)), 2f, 30f);  // it fell away from its home
        }

        [Fact]
        public void DeadPlayerRelivesAfterTheReliveTimeAtHisCampsStartFacingTheLowerLane()
        {
            WarLogic logic = Match(1, d => new BossGameMode(d));
            var mode = (BossGameMode)logic.warGameMode;
            var times = new List<float>();
            mode.deadRoleElapseHandler += (role, time) => times.Add(time.toRoundFloat());
            WarPlayer player = logic.GetWarPlayerByIndex(1);
            Walk(logic, 10, null, V(0, 0));
            logic.logicActionManager.OnSubHP(player.index, logic.warPlayerIndices[2], 1000);
            Assert.True(player.isDead);
            // Still dead after 49 frames and alive after the 50th: a relive time of 5 s at 0.1 s a
            // frame.
            Walk(logic, 49);
            Assert.True(player.isDead);
            Walk(logic, 1);
            Assert.False(player.isDead);
            Assert.Equal(player.maxHP, player.hp);
            // The handler reports the time left: 4.9 one frame after the death, and 0 at last.
            Assert.Equal(0f, times[times.Count - 1]);
            Assert.Equal(4.9f, times[0], 3);
            // He must stand on one of the three points at x = -12, where the other tests send camp
            // 0 home, and face -90, the heading Walk gives a move toward -x.
            Assert.Contains(player.GetPosition(), new[] { V(-12, -2), V(-12, 0), V(-12, 2) });
            Assert.Equal(-90f, player.currentRotate.toRoundFloat(), 3);
        }

        [Fact]
        public void KillScoreDoublesAfterScoreMultiPassSecond()
        {
            WarLogic logic = Match(1, d => new BossGameMode(d));
            var mode = (BossGameMode)logic.warGameMode;
            bool doubled = false;
            mode.scoreExternalTimeHandler += () => doubled = true;
            logic.logicActionManager.OnSubHP(logic.warPlayerIndices[2], logic.warPlayerIndices[0], 1000);
            // Before the doubling a kill scores 2 for the killer's camp.
            Assert.Equal(2, mode.teamScore[0]);
            // 1800 frames are 180 s; by then scoreExternalTimeHandler must have fired, and the
            // next kill scores 4.
            Walk(logic, 1800);
            Assert.True(doubled);
            logic.logicActionManager.OnSubHP(logic.warPlayerIndices[3], logic.warPlayerIndices[0], 1000);
            Assert.Equal(2 + 4, mode.teamScore[0]);
        }

        [Fact]
        public void TeleporterMovesAPlayerWhoStaysItsBuffTimeAndNotBack()
        {
            WarLogic logic = Match(1, d => new BossGameMode(d));
            WarPlayer player = logic.GetWarPlayerByIndex(0);
            // After 30 frames player 0 is on the point at (-8, 8); 16 standing frames, the 1.5 s
            // of its buff plus one frame, must move him to (8, -8).
            Walk(logic, 30, V(-8, 8));
            Walk(logic, 16);                                            // stays on the point 1.5 s
            Assert.True(Vector3.Distance(player.GetPosition(), V(8, -8)) < 0.01f);
            // Thirty more frames standing at the destination must leave him there.
            Walk(logic, 30);
            Assert.True(Vector3.Distance(player.GetPosition(), V(8, -8)) < 0.01f);
        }

        [Fact]
        public void GrassGivesTheSneakBuffWhileARoleIsInside()
        {
            // The only test with the real ActorFactory and the BossMap prefab, so Match also sets
            // the client mode and the role has a spine actor whose materials can be checked.
            WarLogic logic = Match(1, d => new BossGameMode(d), () => Resources.Load<GameObject>("Map/BossMap"), null, new War.Actor.Impl.ActorFactory());
            // sneak is buff 4003's table index, the form FindBuffer takes; FindBuffer gives -1
            // when the role lacks the buff.
            int sneak = GameTableManager.instance.GetTable<BuffTable>().indexMap[4003], role = logic.warPlayerIndices[0];
            var spine = logic.warRoles[role].roleActor.GetSpineGameSource().GetComponent<Spine.Unity.SkeletonAnimation>();
            Walk(logic, 20, V(-8, 3));                                  // into the map's grass: drawn see-through
            Assert.NotEqual(-1, logic.bufferManager.FindBuffer(sneak, role));
            Assert.Equal(-1, logic.bufferManager.FindBuffer(sneak, logic.warPlayerIndices[1]));
            // One material override while he is in the grass, none once he has left it.
            Assert.Single(spine.CustomMaterialOverride);
            Walk(logic, 20, V(-12, -2));
            Assert.Equal(-1, logic.bufferManager.FindBuffer(sneak, role));
            Assert.Empty(spine.CustomMaterialOverride);
        }

        [Fact]
        public void FFloatIsExactFixedPointWithIntAndFloatOperands()
        {
            Assert.Equal(-1f, new FFloat(-1).toRoundFloat());
            Assert.Equal(-1, new FFloat(-1).toInt());
            Assert.Equal(3.5f, (new FFloat(7) / new FFloat(2)).toRoundFloat());
            // -1.5 * 3 = -4.5 must give -4, not the -5 a floor would give; 3 - 1.75 = 1.25 gives
            // 1.
            Assert.Equal(-4, (new FFloat(-1.5f) * 3).toInt());
            Assert.Equal(1, (new FFloat(3) - new FFloat(1.75f)).toInt());
            FFloat tenth = new FFloat(0.1f), sum = new FFloat(0);
            for (int i = 0; i < 10; i++) sum += tenth;
            // Ten additions of 0.1 must land within 0.001 of 1, not necessarily on it.
            Assert.True(sum >= 1 - new FFloat(0.001f) && sum <= 1 + new FFloat(0.001f));
            Assert.True(new FFloat(-1) < 0 && new FFloat(0) <= 0f && new FFloat(0.5f) > new FFloat(0.25f));
            // Int and float operands must act as the equal FFloat values would.
            Assert.True(new FFloat(2) + 1 == new FFloat(3f) && new FFloat(2) != new FFloat(2.001f));
        }
    }
}
