/*
 * Checks the home screen that a login against the local HomeServer produces, and the way NetMsgMap
 * dispatches to several handlers registered under one id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using Home;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HomeTests
    {
        const string MAIN = "GameRoot/UIRoot/Layer0/MainPannel(Clone)/";

        [Fact]
        public void LoginShowsHomeScreenWithServersPlayerAndButtonToastCloses()
        {
            var server = new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));
            try
            {
                GameRoot root = MailTests.Home(server, "guest");
                // One short frame lets the home UI fill in the player's data before it is read.
                EngineHost.Frame(0.03f);
                Assert.IsType<HomeSystem>(root.currentGameState);
                Assert.Equal("Guest", MailTests.Text(MAIN + "PlayerTopUI/Txt_PlayName"));
                Assert.Equal("Lv.3", MailTests.Text(MAIN + "PlayerTopUI/Txt_Level"));
                Assert.Equal("1500", MailTests.Text("GameRoot/UIRoot/Layer4/PlayerHeadUI/PanelGold/Txt_Gold"));
                Assert.Equal("60", MailTests.Text("GameRoot/UIRoot/Layer4/PlayerHeadUI/PanelGem/Txt_Gem"));

                EngineHost.Click(MAIN + "PlayerFooterUI/Btn_Setting");
                Assert.NotNull(EngineHost.Find("GameRoot/UIRoot/Layer3/HomeSettingsUI(Clone)"));
                MessageBox.Instance().ShowMsgBox("Not open yet");
                // Frames of 0.03 and 1.4 s keep the toast alive at 1.43 s; the next 0.2 s frame
                // pushes it past its life.
                EngineHost.Frame(0.03f);
                EngineHost.Frame(1.4f);
                Assert.Equal("Not open yet", EngineHost.Find("GameRoot/UIRoot/Layer5/MsgBox(Clone)/Text_Msg").GetComponent<TMPro.TextMeshProUGUI>().text);
                EngineHost.Frame(0.2f);
                Assert.Null(EngineHost.Find("GameRoot/UIRoot/Layer5/MsgBox(Clone)"));
            }
            finally
            {
                EngineHost.Reset();
                server.Stop();
            }
        }

        [Fact]
        public void NetMsgMapCallsEveryHandlerOfTheIdEvenWhenOneUnregistersItself()
        {
            var map = new NetMsgMap();
            var calls = new List<string>();
            Action<MemoryStream, int> once = null;
            // The handler removes itself while the map is dispatching to it, which must neither
            // skip the second handler nor let this one run again.
            once = (ms, len) => { calls.Add("once"); map.UnRegisterMessage(7, once); };
            map.RegisterEvent(7, once);
            map.RegisterEvent(7, (ms, len) => calls.Add("always" + len));
            map.RegisterEvent(8, (ms, len) => calls.Add("other"));
            // The length argument reaches the handlers unchanged, and the handler registered under
            // id 8 is never called.
            map.Dispatch(7, null, 4);
            map.Dispatch(7, null, 5);
            Assert.Equal(new[] { "once", "always4", "always5" }, calls);
        }
    }
}
