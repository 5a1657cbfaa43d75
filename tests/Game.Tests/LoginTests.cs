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
            server.Start(0);
            try
            {
                PlayerPrefs.SetString("account_k", "friend");
                GameRoot root = SceneTests.Scene("\"connectIP\": \"127.0.0.1\", \"connectPort\": " + server.port);
                for (int i = 0; i < 200 && root.currentState != GameState.GAME_HOME; i++)
                {
                    EngineHost.Frame(0.03f);
                    System.Threading.Thread.Sleep(10);
                }
                Assert.Equal(GameState.GAME_HOME, root.currentState);
                Assert.True(root.IsConnected());
                Assert.Equal("10002", root.gamePlayer.playerId);
                Assert.Equal("Friend", root.gamePlayer.roleName);
                Assert.Equal(80, root.gamePlayer.curCup);
                Assert.Equal(800, root.gamePlayer.gold);
                Assert.Null(EngineHost.Find("GameRoot/UIRoot/Layer5/Loading"));
            }
            finally
            {
                PlayerPrefs.DeleteKey("account_k");
                EngineHost.Reset();
                server.Stop();
            }
        }
    }
}
