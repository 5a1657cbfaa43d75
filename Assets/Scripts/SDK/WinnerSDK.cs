/*
 * Bridges Unity to the current Android activity. Awake stores the singleton and fetches the
 * activity, the public methods call its Java methods by name, and the result methods parse JSON
 * strings into value objects. A successful login keeps uid and token and raises loginResultEvent,
 * while failures show the returned message. Awake must run before any call, since every call goes
 * through JavaObject.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

namespace SDK
{
    public class WinnerSDK : MonoBehaviour
    {
        public static WinnerSDK Instance { get; private set; }

        public AndroidJavaObject JavaObject { get; private set; }
        public string Uid { get; private set; }
        public string Token { get; private set; }

        public LoginResultEventHandler loginResultEvent;
        public delegate void LoginResultEventHandler(LoginVO vo);

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="isAuto">是否自动登录</param>
        public void ShowLogin(bool isAuto)
        {
            if (isAuto)
            {
                // The flag reaches Java as the string "true" or "false", not as a bool.
                JavaObject.Call("ShowLogin", "true");
            }
            else
            {
                JavaObject.Call("ShowLogin", "false");
            }
        }
        public void LoginResult(string json)
        {
            LoginVO vo = JsonConvert.DeserializeObject<LoginVO>(json);
            // Code 0 means success. Uid and Token are set before subscribers are notified, so
            // handlers can read them from Instance.
            if (vo.code == 0)
            {
                Uid = vo.uid;
                Token = vo.token;
                Home.MessageBox.Instance().ShowMsgBox($"登录成功");
                loginResultEvent?.Invoke(vo);
            }
            else
            {
                Home.MessageBox.Instance().ShowMsgBox(vo.msg);
            }
        }

        /// <summary>
        /// 充值
        /// </summary>
        /// <param name="vo">充值信息</param>
        public void Recharge(RechargeVO vo)
        {
            string json = JsonConvert.SerializeObject(vo);
            JavaObject.Call("Recharge", json);
        }
        public void RechargeResult(string json)
        {
            RechargeResultVO vo = JsonConvert.DeserializeObject<RechargeResultVO>(json);
            // A successful recharge shows nothing and raises no event; only failures reach the
            // player.
            if (vo.code == 0)
            {
            }
            else
            {
                Home.MessageBox.Instance().ShowMsgBox(vo.msg);
            }
        }

        /// <summary>
        /// 注销
        /// </summary>
        public void Logout()
        {
            JavaObject.Call("Logout");
        }


        private void Awake()
        {
            Instance = this;
            // Reads the currentActivity static from UnityPlayer, a class that exists only in
            // Android builds.
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            JavaObject = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    /// <summary>
    /// Field names must match the keys of the JSON passed to LoginResult for Json.NET to fill them.
    /// </summary>
    [Serializable]
    public class LoginVO
    {
        public int code;            // 登录状态，0为登录成功，非0为未登录成功
        public string msg;          // 错误信息     
        public string uid;          // 用户Id      用户订单信息接口中的用户Id
        public string token;        // 随机token    用户订单信息接口中的token
    }

    [Serializable]
    public class RechargeVO
    {
        public string orderId;          // 订单id   
        public int money;               // 充值金额  
        public string uid;              // Uid     
        public string token;            // Token     
        public string serverid;         // 区服id   
        public string productname;      // 产品名称 
        public string productdesc;      // 产品描述 
        public string attach;           // 透传字段
    }
    class RechargeResultVO
    {
        public int code;        // 处理结果，0为支付成功，非0为失败
        public string msg;      // 提示信息
        public int money;       //充值金额
    }
}
