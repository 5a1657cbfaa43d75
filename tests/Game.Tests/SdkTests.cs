using Platform;
using UnityEngine;
using SDK;
using Xunit;

namespace Game.Tests
{
    public class SdkTests
    {
        const string TOAST = "GameRoot/UIRoot/Layer5/MsgBox(Clone)/Text_Msg";

        [Fact]
        public void LoginAndRechargeReachThePlatformAndComeBackToTheHandlers()
        {
            SceneTests.Scene("");
            WinnerSDK sdk = WinnerSDK.Instance;
            LoginVO login = null;
            sdk.loginResultEvent += vo => login = vo;
            sdk.Logout();
            sdk.ShowLogin(true);
            Assert.Null(login);
            Assert.Equal("no saved login", MailTests.Text(TOAST));

            SceneTests.Scene("");
            sdk = WinnerSDK.Instance;
            sdk.loginResultEvent += vo => login = vo;
            sdk.ShowLogin(false);
            Assert.Equal("guest", login.uid);
            Assert.Equal(login.token, sdk.Token);
            Assert.Equal("登录成功", MailTests.Text(TOAST));

            SceneTests.Scene("");
            WinnerSDK.Instance.Recharge(new RechargeVO { orderId = "o1", money = 30 });
            Assert.Equal("unpaid", MailTests.Text(TOAST));
            try
            {
                SceneTests.Scene("");
                Billing.SetPaid(true);
                WinnerSDK.Instance.Recharge(new RechargeVO { orderId = "o2", money = 30 });
                Assert.Null(MailTests.Text(TOAST));
            }
            finally
            {
                Billing.SetPaid(false);
                EngineHost.Reset();
            }
        }
    }
}
