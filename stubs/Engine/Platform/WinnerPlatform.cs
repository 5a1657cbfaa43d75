// Stand-in of the Android side of WinnerSDK (not the real Java SDK): receives the AndroidJavaObject calls and answers
// through UnitySendMessage to the "WinnerSDK" object, computed from each call's input. The platform account (its uid)
// is the one PlayerPrefs account_k names (default guest).
using System;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Platform
{
    public static class WinnerPlatform
    {
        /// <summary>The device starts signed in (a saved login); Logout signs it out, a manual login signs it in again.</summary>
        static bool __signedIn = true;

        /// <summary>EngineHost.AndroidCall: ShowLogin(auto), Recharge(json), Logout().</summary>
        public static void Call(string className, string method, object[] args)
        {
            switch (method)
            {
                case "ShowLogin":
                    bool auto = "true".Equals(args[0]);
                    string account = PlayerPrefs.GetString("account_k", "guest");
                    if (!auto) __signedIn = true;
                    SendMessage("LoginResult", __signedIn
                        ? new JObject { ["code"] = 0, ["msg"] = "", ["uid"] = account, ["token"] = "tk" + account.GetHashCode().ToString("x") }
                        : new JObject { ["code"] = 1, ["msg"] = "no saved login" });
                    break;
                case "Recharge":
                    Debug.Log("[platform] recharge " + args[0]);
                    JObject order = JObject.Parse((string)args[0]);
                    bool paid = Billing.Pay((string)order["orderId"], (int)order["money"]);
                    SendMessage("RechargeResult", new JObject { ["code"] = paid ? 0 : 1, ["msg"] = paid ? "" : "unpaid", ["money"] = paid ? order["money"] : 0 });
                    break;
                case "Logout":
                    __signedIn = false;
                    break;
            }
        }

        /// <summary>UnityPlayer.UnitySendMessage("WinnerSDK", method, json).</summary>
        static void SendMessage(string method, JObject message)
        {
            GameObject go = EngineHost.Find("WinnerSDK");
            if (go == null) return;
            foreach (Component c in go.__components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
                try
                {
                    m?.Invoke(c, new object[] { message.ToString() });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
        }
    }
}
