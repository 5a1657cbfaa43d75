using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {
        const string UI = "GameRoot/UIRoot/";
        const string SETTINGS = UI + "Layer3/HomeSettingsUINew(Clone)/";

        [Fact]
        public void MenuOpensSettingsMusicOffIsKeptAndExitLoginReturnsToLogin()
        {
            string prefs = EngineHost.PlayerPrefsPath;
            EngineHost.PlayerPrefsPath = Path.GetTempFileName();
            File.WriteAllText(EngineHost.PlayerPrefsPath, "{}");
            var server = new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));
            try
            {
                GameRoot root = MailTests.Home(server, "guest");
                EngineHost.Click(UI + "Layer4/PlayerHeadUI/PanelButton/Btn_Menu");
                MailTests.Run(0.5f);
                Assert.Equal(420f, EngineHost.Find(UI + "Layer4/HomeSettingUIWidget(Clone)").transform.localPosition.x);
                EngineHost.Click(UI + "Layer4/HomeSettingUIWidget(Clone)/Btn_Setting");
                MailTests.Run(0.5f);
                Assert.Null(EngineHost.Find(UI + "Layer4/HomeSettingUIWidget(Clone)"));

                EngineHost.Click(SETTINGS + "Music/Btn_Close");
                Assert.Equal(0f, Audio.AudioManager.instance.musicVolume);
                Assert.Contains("\"mv_k\": 0.0", File.ReadAllText(EngineHost.PlayerPrefsPath));
                EngineHost.Click(SETTINGS + "Btn_Back");
                EngineHost.Click(UI + "Layer4/PlayerHeadUI/PanelButton/Btn_Menu");
                MailTests.Run(0.5f);
                EngineHost.Click(UI + "Layer4/HomeSettingUIWidget(Clone)/Btn_Setting");
                MailTests.Run(0.1f);
                Assert.True(EngineHost.Find(SETTINGS + "Music/Btn_Close/Img_Selected").activeInHierarchy);
                EngineHost.Click(SETTINGS + "Music/Btn_Open");
                Assert.Equal(0.6f, PlayerPrefs.GetFloat("mv_k"));

                EngineHost.Click(SETTINGS + "Btn_ExitLogin");
                MailTests.Run(3, () => root.currentState == GameState.GAME_LOGIN);
                Assert.Equal(GameState.GAME_LOGIN, root.currentState);
                Assert.Null(EngineHost.Find(UI + "Layer0/MainPannel(Clone)"));
            }
            finally
            {
                GameRoot.isReLogin = true;
                EngineHost.Reset();
                server.Stop();
                EngineHost.PlayerPrefsPath = prefs;
            }
        }
    }
}
