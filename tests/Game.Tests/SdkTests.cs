/*
 * Drives login and a month-card purchase through WinnerSDK against a local HomeServer, and
 * intercepts native platform calls through EngineHost.AndroidCall. The hook copies the first
 * argument of Recharge into the order string and still forwards every call to WinnerPlatform.Call,
 * so the SDK behaves as usual. The finally block puts back the hook, the billing flag, the saved
 * account key, the engine and the server, so that later tests do not inherit them.
 */
using System;
using System.IO;
using GameServer;
using Newtonsoft.Json.Linq;
using Platform;
using UnityEngine;
using SDK;
using Xunit;

namespace Game.Tests
{
    public class SdkTests
    {
        const string TOAST = "GameRoot/UIRoot/Layer5/MsgBox(Clone)/Text_Msg";
        const string MONTH = "GameRoot/UIRoot/Layer2/ActivityMonth(Clone)/";

        [Fact]
        public void LoginGoesThroughThePlatformAndAMonthCardOrderCarriesItsUidAndToken()
        {
            var server = new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));
            string order = null;
            try
            {
                // Only the Recharge call is captured; its first argument is a JSON string that is
                // parsed later for uid and token.
                EngineHost.AndroidCall = (c, m, a) => { if (m == "Recharge") order = (string)a[0]; WinnerPlatform.Call(c, m, a); };
                // Later the scene is pointed at server.port, the port the started server actually
                // uses.
                server.Start(0);
                // The account key is saved before the scene is built, and the order's uid must
                // match it ("friend").
                PlayerPrefs.SetString("account_k", "friend");
                GameRoot root = SceneTests.Scene("\"connectIP\": \"127.0.0.1\", \"connectPort\": " + server.port);
                // Logging out before the frames run makes the login state show the "no saved
                // login" message.
                WinnerSDK.Instance.Logout();
                MailTests.Run(0.5f);
                Assert.Equal("no saved login", MailTests.Text(TOAST));
                Assert.Equal(GameState.GAME_LOGIN, root.currentState);

                WinnerSDK.Instance.ShowLogin(false);
                MailTests.Run(3, () => root.currentState == GameState.GAME_HOME);
                Assert.Equal("10002", root.gamePlayer.playerId);
                MailTests.Run(2);
                EngineHost.Click("GameRoot/UIRoot/Layer0/MainPannel(Clone)/PlayerFooterUI/Btn_MonthCard");
                EngineHost.Click(MONTH + "Btn_Recharge");
                Assert.Equal("friend", (string)JObject.Parse(order)["uid"]);
                Assert.Equal(WinnerSDK.Instance.Token, (string)JObject.Parse(order)["token"]);
                // The first recharge while billing is unpaid gives the "unpaid" message; after
                // Billing.SetPaid(true) a second recharge shows no message.
                Assert.Equal("unpaid", MailTests.Text(TOAST));
                MailTests.Run(2);
                Billing.SetPaid(true);
                EngineHost.Click(MONTH + "Btn_Recharge");
                Assert.Null(MailTests.Text(TOAST));
            }
            finally
            {
                EngineHost.AndroidCall = WinnerPlatform.Call;
                Billing.SetPaid(false);
                PlayerPrefs.DeleteKey("account_k");
                EngineHost.Reset();
                server.Stop();
            }
        }
    }
}
