/*
 * Logs the "friend" account into the local HomeServer and checks that the client reaches home
 * holding that player's server-side data.
 */
using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoginTests
    {
        [Fact]
        public void LoginAgainstServerReachesHomeWithServersPlayer()
        {
            var server = new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));
            try
            {
                GameRoot root = MailTests.Home(server, "friend");
                // The numbers below come from the friend record in players.json.
                Assert.Equal(GameState.GAME_HOME, root.currentState);
                Assert.True(root.IsConnected());
                Assert.Equal("friend", SDK.WinnerSDK.Instance.Uid);
                Assert.Equal("10002", root.gamePlayer.playerId);
                Assert.Equal("Friend", root.gamePlayer.roleName);
                Assert.Equal(80, root.gamePlayer.curCup);
                Assert.Equal(800, root.gamePlayer.gold);
                // The loading screen has been removed once home is reached.
                Assert.Null(EngineHost.Find("GameRoot/UIRoot/Layer5/Loading"));
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }
    }
}
