/*
 * Exercises the settings screens: the menu widget, music on/off, exit-and-relogin, the
 * high-frame-rate toggle and the language choice. Each test runs inside WithFreshPrefs, which
 * points PlayerPrefs at a new temporary file holding "{}" and provides a HomeServer. Its finally
 * block resets the engine, stops the server and restores the previous prefs path. The restart test
 * relies on that file staying in place while SceneTests.Scene rebuilds the engine, so values
 * chosen before the restart can be read again.
 */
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
        public void MenuOpensSettingsMusicOffIsKeptAndExitAccountLogsInAgainThroughTheSdk()
        {
            WithFreshPrefs(server =>
            {
                GameRoot root = MailTests.Home(server, "guest");
                EngineHost.Click(UI + "Layer4/PlayerHeadUI/PanelButton/Btn_Menu");
                MailTests.Run(0.5f);
                // After 0.5 s the menu widget has moved to x = 420; clicking its settings button
                // then removes the widget.
                Assert.Equal(420f, EngineHost.Find(UI + "Layer4/HomeSettingUIWidget(Clone)").transform.localPosition.x);
                EngineHost.Click(UI + "Layer4/HomeSettingUIWidget(Clone)/Btn_Setting");
                MailTests.Run(0.5f);
                Assert.Null(EngineHost.Find(UI + "Layer4/HomeSettingUIWidget(Clone)"));

                EngineHost.Click(SETTINGS + "Music/Btn_Close");
                Assert.Equal(0f, Audio.AudioManager.instance.musicVolume);
                // Turning music off sets the volume to 0 and already writes "mv_k" as 0.0 to the
                // prefs file on disk.
                Assert.Contains("\"mv_k\": 0.0", File.ReadAllText(EngineHost.PlayerPrefsPath));
                EngineHost.Click(SETTINGS + "Btn_Back");
                EngineHost.Click(UI + "Layer4/PlayerHeadUI/PanelButton/Btn_Menu");
                MailTests.Run(0.5f);
                EngineHost.Click(UI + "Layer4/HomeSettingUIWidget(Clone)/Btn_Setting");
                MailTests.Run(0.1f);
                // On reopening, the settings screen shows the stored "off" choice as selected.
                Assert.True(EngineHost.Find(SETTINGS + "Music/Btn_Close/Img_Selected").activeInHierarchy);
                EngineHost.Click(SETTINGS + "Music/Btn_Open");
                // Turning music back on stores 0.6 as the music volume.
                Assert.Equal(0.6f, PlayerPrefs.GetFloat("mv_k"));

                // Exiting the account first returns to GAME_LOGIN with the main panel gone; the
                // SDK then logs in again with no further clicks, and the panel comes back in
                // GAME_HOME.
                EngineHost.Click(SETTINGS + "Btn_ExitLogin");
                MailTests.Run(3, () => root.currentState == GameState.GAME_LOGIN);
                Assert.Equal(GameState.GAME_LOGIN, root.currentState);
                Assert.Null(EngineHost.Find(UI + "Layer0/MainPannel(Clone)"));
                MailTests.Run(3, () => root.currentState == GameState.GAME_HOME);
                Assert.NotNull(EngineHost.Find(UI + "Layer0/MainPannel(Clone)"));
            });
        }

        [Fact]
        public void HighFrameRateAndChosenLanguageAreKeptAfterARestart()
        {
            WithFreshPrefs(server =>
            {
                MailTests.Home(server, "guest");
                EngineHost.Click(UI + "Layer0/MainPannel(Clone)/PlayerFooterUI/Btn_Setting");
                // The high-frame-rate toggle is in the older HomeSettingsUI panel, opened from the
                // footer; the language choice is in the newer panel opened through the menu
                // widget.
                EngineHost.Click(UI + "Layer3/HomeSettingsUI(Clone)/Btn_HighFrame");
                EngineHost.Click(UI + "Layer4/PlayerHeadUI/PanelButton/Btn_Menu");
                MailTests.Run(0.5f);
                EngineHost.Click(UI + "Layer4/HomeSettingUIWidget(Clone)/Btn_Setting");
                MailTests.Run(0.1f);
                EngineHost.Click(SETTINGS + "Btn_Language");
                EngineHost.Click(UI + "Layer3/LanguageSetUIPanel(Clone)/Btn_cn");
                MailTests.Run(0.1f);
                Assert.Null(EngineHost.Find(UI + "Layer3/LanguageSetUIPanel(Clone)"));

                // With the account key saved, the rebuilt scene logs in as guest by itself and
                // reaches GAME_HOME.
                PlayerPrefs.SetString("account_k", "guest");
                // Scene resets the engine but leaves PlayerPrefsPath as it is, so the new scene
                // reads the choices saved before the restart.
                GameRoot root = SceneTests.Scene("\"connectIP\": \"127.0.0.1\", \"connectPort\": " + server.port);
                MailTests.Run(3, () => root.currentState == GameState.GAME_HOME);
                // The stored high-frame-rate choice shows up as a target frame rate of 100 and as
                // the "on" sprite.
                Assert.Equal(100, Application.targetFrameRate);
                EngineHost.Click(UI + "Layer0/MainPannel(Clone)/PlayerFooterUI/Btn_Setting");
                Assert.Equal("Art/Setting/on", EngineHost.Find(UI + "Layer3/HomeSettingsUI(Clone)/Btn_HighFrame").GetComponent<UnityEngine.UI.Image>().sprite.name);
                EngineHost.Click(UI + "Layer4/PlayerHeadUI/PanelButton/Btn_Menu");
                MailTests.Run(0.5f);
                EngineHost.Click(UI + "Layer4/HomeSettingUIWidget(Clone)/Btn_Setting");
                MailTests.Run(0.1f);
                Assert.Equal("Art/Language/cn", EngineHost.Find(SETTINGS + "Btn_Language").GetComponent<UnityEngine.UI.Image>().sprite.name);
            });
        }

        /// <summary>Runs the steps with a fresh PlayerPrefs file and a home server, then clears the scene and stops the server.</summary>
        static void WithFreshPrefs(Action<HomeServer> steps)
        {
            // The current prefs path is saved here so that the finally block can restore it after
            // the test.
            string prefs = EngineHost.PlayerPrefsPath;
            EngineHost.PlayerPrefsPath = Path.GetTempFileName();
            // Writing "{}" gives PlayerPrefs an empty JSON object, so no stored setting or account
            // key carries over.
            File.WriteAllText(EngineHost.PlayerPrefsPath, "{}");
            var server = new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));
            try
            {
                steps(server);
            }
            finally
            {
                GameRoot.isReLogin = true;
                EngineHost.Reset();
                server.Stop();
                // The path is restored last, after the reset and the server stop, so that those
                // steps still use the test's temporary file.
                EngineHost.PlayerPrefsPath = prefs;
            }
        }
    }
}
