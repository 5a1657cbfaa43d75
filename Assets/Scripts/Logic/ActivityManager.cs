/*
 * Sends a recharge-reward claim and handles its reply with a one-shot handler for message 30087.
 * The request registers the handler, and the reply unregisters it, shows any error text through
 * CommMethod.CheckState and passes the state code to ReceiveRechargetCharge_Event.
 */
using System.IO;
using com.storm.message;
using com.storm.message.activity;
using Home;

namespace Logic
{
    /// <summary>
    /// 活动: 充值奖励(月卡每日奖励)的领取
    /// </summary>
    public class ActivityManager
    {
        public static readonly ActivityManager Single = new ActivityManager();

        /// <summary>
        /// 领取充值奖励的结果: 0成功, 否则为错误码
        /// </summary>
        public event System.Action<int> ReceiveRechargetCharge_Event;

        public void ReceiveRechargeChargeRequest(string dataId)
        {
            NetMsgMap netMsgMap = (GameRoot.instance.currentGameState as HomeSystem).netMsgMap;
            // Unregistering before registering keeps a claim sent while another is pending from
            // adding the handler a second time.
            netMsgMap.UnRegisterMessage(30087, __OnReceiveRechargeResponse);
            netMsgMap.RegisterEvent(30087, __OnReceiveRechargeResponse);
            ReceiveRechargeRequest request = new ReceiveRechargeRequest { dataId = dataId };
            GameRoot.instance.SendData(request.cmd, request, true);
        }

        private void __OnReceiveRechargeResponse(MemoryStream memStream, int length)
        {
            (GameRoot.instance.currentGameState as HomeSystem).netMsgMap.UnRegisterMessage(30087, __OnReceiveRechargeResponse);
            GameRoot.instance.DestroyLoading(false);
            ReceiveRechargeResponse response = Message.ProtoMsgHeader.GetMsg<ReceiveRechargeResponse>(memStream, length);
            // The event fires on failure as well, after CheckState has shown the error text.
            CommMethod.CheckState(response.state);
            if (ReceiveRechargetCharge_Event != null)
                ReceiveRechargetCharge_Event((int)response.state);
        }
    }
}
