/*
 * Runs the whole game end to end against an in-process HomeServer. Home starts the server with 1
 * ms war frames, builds the scene aimed at its port, and waits for the home footer. PlayMatch
 * clicks a match button, waits for the war state, the loading card at 100% and a client player,
 * then frames on until the game is home again, and returns the client mode for type checks. The
 * match facts then read the server's player record. The two-client fact runs a second client mode
 * in the same process by swapping it into the war state for each of its runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.storm.message.pvp;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using War;
using War.ClientMode;
using Xunit;

namespace Game.Tests
{
    public class WarTests
    {
        /// <summary>
        /// Prefix of the home footer buttons; the tests append a button name such as Btn_Match.
        /// </summary>
        const string MAIN = "GameRoot/UIRoot/Layer0/MainPannel(Clone)/PlayerFooterUI/";
        /// <summary>
        /// Text of the first player card on the loading screen; PlayMatch treats the text "100%" as
        /// loading done.
        /// </summary>
        const string CARD = "GameRoot/UIRoot/Layer4/WarLoadingUI(Clone)/uiRoleContent/WarLoadingUIRoleItem(Clone)/uiLoadingText";

        /// <summary>Frames (with the server's time to answer) until the condition holds or max frames passed.</summary>
        internal static bool Frames(Func<bool> until, int max = 300, Action each = null)
        {
            // The condition is tested before each frame, so one that already holds costs no frame;
            // at the default 300 frames of 0.03 s this covers 9 s of engine time.
            for (int i = 0; i < max && !until(); i++)
            {
                EngineHost.Frame(0.03f);
                each?.Invoke();
                // The short sleep gives the server thread time to send its frames between engine
                // frames.
                Thread.Sleep(2);
            }
            // Checked once more, so a condition that became true on the last frame still counts.
            return until();
        }

        /// <summary>A server whose war frames come every millisecond, and the game logged in on it at home.</summary>
        internal static GameRoot Home(out HomeServer server)
        {
            server = new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));
            // Set before Start so every war room runs at 1 ms per frame, letting whole matches
            // finish within a test.
            server.warServer.frameSeconds = 0.001;
            server.Start(0);
            // The scene settings are a JSON fragment: logic steps of 0.066 s and a connection to
            // the loopback address at the port the started server reports.
            GameRoot root = SceneTests.Scene("\"logicElapse\": 0.066, \"connectIP\": \"127.0.0.1\", \"connectPort\": " + server.port);
            Assert.True(Frames(() => EngineHost.Find(MAIN + "Btn_Match") != null));
            // One more frame after the button appears, before any test clicks it.
            EngineHost.Frame(0.03f);
            return root;
        }

        /// <summary>Clicks a match button, sees the loading reach 100 % and the game start, plays until back home.</summary>
        static WarNetMode PlayMatch(GameRoot root, string button)
        {
            EngineHost.Click(MAIN + button);
            Assert.True(Frames(() => root.currentState == GameState.GAME_WAR));
            WarNetMode mode = ((GameWarSystem)root.currentGameState).clientMode;
            bool loaded = false;
            // the game started (clientPlayer stays set; with 1 ms frames a loaded machine may play the whole match inside one frame)
            Assert.True(Frames(() => (loaded |= EngineHost.Find(CARD)?.GetComponent<Text>().text == "100%") && mode.clientPlayer != null));
            Assert.True(Frames(() => root.currentState == GameState.GAME_HOME, 20000));      // a match may run its 300 s (4545 war frames)
            // Being home is confirmed by the footer's take-flag button being present again.
            Assert.NotNull(EngineHost.Find(MAIN + "Btn_FlagMatch"));
            return mode;
        }

        [Fact]
        public void BossMatchFromHomeWithRobotsRunsToItsEndAndTheServerRecordsTheResult()
        {
            GameRoot root = Home(out HomeServer server);
            try
            {
                Assert.IsType<FlagWarMode>(PlayMatch(root, "Btn_Match"));
                PlayerData player = server.GetPlayer("guest");
                Assert.Equal(1, player.warCount);
                Assert.Equal(1, player.lastWarResult.type);
                Assert.Equal(3, player.lastWarResult.groupInfo1.playerInfos.Count);
                Assert.True(player.lastWarResult.time >= 180);          // the robots play past the double score (at 180 s)
                // The server's conditions are polled with Frames, not read once, so an update that
                // lands after the return home is still seen.
                Assert.True(Frames(() => server.GetConditions("guest").ContainsKey(123)));        // the start's talent points, counted by its quest
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void TakeFlagMatchFromHomeRunsToItsEndAndTheServerRecordsTheResult()
        {
            GameRoot root = Home(out HomeServer server);
            try
            {
                Assert.IsType<TakeFlagClientMode>(PlayMatch(root, "Btn_FlagMatch"));
                PlayerData player = server.GetPlayer("guest");
                Assert.Equal(1, player.warCount);
                Assert.Equal(2, player.lastWarResult.type);
                Assert.Equal("10001", player.lastWarResult.groupInfo1.playerInfos[0].playerId);
                Assert.Equal(3, player.lastWarResult.groupInfo2.playerInfos.Count);
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void JoystickAndSkillInputFramesMoveTheHeroIdenticallyOnTwoClients()
        {
            GameRoot root = Home(out HomeServer server);
            WarNetMode other = null;
            try
            {
                // A hand-built match notice with one member per group, so the room needs exactly
                // these two clients.
                var msg = new NotifyWarInfoResponse { groupInfos1 = new BattleGroupMessage(), groupInfos2 = new BattleGroupMessage(), warModeId = "2" };
                msg.groupInfos1.memberInfos.Add(HomeServer.Member("10001", "Guest", "1", 3, "1001", 0, false, server.GetPlayer("guest").skills));
                msg.groupInfos2.memberInfos.Add(HomeServer.Member("10002", "Friend", "1", 3, "1002", 0, false, server.GetPlayer("friend").skills));
                server.warServer.CreateRoom(msg);
                // The game player's id is 10002 while the second client mode is built and
                // initialised, and 10001 again before this client enters the war state, so each
                // side starts as its own member.
                root.gamePlayer.playerId = "10002";
                other = new TakeFlagClientMode(1, 0);
                other.Init(msg);
                root.gamePlayer.playerId = "10001";
                root.SetGameState(GameState.GAME_WAR, msg);
                var war = (GameWarSystem)root.currentGameState;
                WarNetMode mode = war.clientMode;
                // the battle reads its WarLogic from the war state (one match a process): the other client's while it runs,
                // also from its start inside other.Run() (OnClientStartGame sets it for the war state's client mode)
                Action runOther = () =>
                {
                    WarLogic own = war.mainLogic;
                    war.clientMode = other;
                    // gameMode is null until the other client has started, so mainLogic is null
                    // for those runs; both fields are restored afterwards so this client's frames
                    // read its own state.
                    war.mainLogic = other.gameMode?.mainLogic;
                    other.Run();
                    war.clientMode = mode;
                    war.mainLogic = own;
                };
                // Per client: frame number mapped to hero position plus logic hash, and the skills
                // fired.
                var frames = new[] { new Dictionary<int, string>(), new Dictionary<int, string>() };
                var fired = new[] { new List<int>(), new List<int>() };
                const string HUD = "GameRoot/UIRoot/Layer0/WarTinyButtonUI(Clone)/";
                // the other client loads once this one's HUD is up, so HUD finds this client's (the first of the two)
                Assert.True(Frames(() => mode.isUIEnable && other.isUIEnable, 300, () => { if (EngineHost.Find(HUD + "Joystick") != null) runOther(); }));
                WarNetMode[] modes = { mode, other };
                for (int i = 0; i < 2; i++)
                {
                    WarLogic logic = modes[i].gameMode.mainLogic;
                    var record = frames[i];
                    var fire = fired[i];
                    logic.endFrameHandler += e => record[logic.frameCount] = logic.GetWarPlayerByIndex(0).GetPosition() + " " + logic.hashValue;
                    logic.GetWarPlayerByIndex(0).fireSkillHandler += n => fire.Add(logic.frameCount * 10 + n);
                }
                Vector3 start = mode.clientPlayer.GetPosition();
                WarPlayer enemy = mode.gameMode.mainLogic.GetWarPlayerByIndex(1);
                EngineHost.Drag(HUD + "Joystick", 80, 0);
                // The hero walks right until it is within 5 units in x of the enemy; the other
                // client is run every frame so both keep pace.
                Assert.True(Frames(() => enemy.GetPosition().x - mode.clientPlayer.GetPosition().x < 5, 1000, runOther));
                EngineHost.Click(HUD + "Joystick");
                EngineHost.Click(HUD + "Skill1");
                // Waits for more than 60 recorded frames and at least one skill fire on each
                // client.
                Assert.True(Frames(() => frames[0].Count > 60 && frames[1].Count > 60 && fired[0].Count > 0 && fired[1].Count > 0, 1000, runOther));
                Vector3 moved = mode.clientPlayer.GetPosition();
                // The drag was purely along x, so the hero must have gone over 15 units in x with
                // z unchanged to within 0.01.
                Assert.True(moved.x - start.x > 15 && Math.Abs(moved.z - start.z) < 0.01f);
                int common = 0;
                foreach (var frame in frames[0])
                {
                    // Only frames recorded by both clients are compared; equal strings mean the
                    // same position and the same logic hash on that frame.
                    if (!frames[1].TryGetValue(frame.Key, out string state)) continue;
                    Assert.Equal(frame.Value, state);
                    common++;
                }
                Assert.True(common > 50);
                Assert.Equal(1, fired[0][0] % 10);
                // Both clients must fire the same skills on the same frames, in the same order.
                Assert.Equal(fired[0], fired[1]);
            }
            finally
            {
                // other is still null if the test failed before it was built.
                other?.Destroy();
                EngineHost.Reset();
                server.Stop();
            }
        }
    }
}
