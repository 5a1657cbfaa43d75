/*
 * Drives a monthly-card activity entry. The recharge button logs an analytics event with the
 * player's ids and then requests a purchase order for dataId. The receive button logs an event and
 * asks ActivityManager to claim the reward. The claim reply arrives through
 * ReceiveRechargetCharge_Event; on state 0 the buttons are hidden, the owned label is shown, and a
 * one-shot handler waits for LogicSystem's next player update before opening the shared reward
 * popup. Each handler unsubscribes itself when it fires, and OnDestroy removes both handlers so a
 * destroyed panel is not called back.
 */
using Logic;
using UnityEngine;
using UnityEngine.UI;

public class ActivityMonth : MonoBehaviour
{
    public Text textGemCount;
    public Text textSeekCount;
    public Text textPromptlyCount;
    public Button btnRecharge;
    public Button btnReceive;
    public Text textManey;
    public Text textHave;
    public string dataId;
    public void OnBtnRechargeClick()
    {
        System.Collections.Generic.Dictionary<string, object> it = new System.Collections.Generic.Dictionary<string, object>();
        it.Add("userId", GameRoot.instance.gamePlayer.userId);
        it.Add("playerId", GameRoot.instance.gamePlayer.playerId);
        it.Add("roleName", GameRoot.instance.gamePlayer.roleName);
        TalkingDataGA.OnEvent("点击月卡充值", it);
        Debug.Log("请充值金钱");
        IAPPurchase.instance.OnRequsetOrderMsg(dataId);
    }
    public void OnBtnReceiveClick()
    {
       
        System.Collections.Generic.Dictionary<string, object> it = new System.Collections.Generic.Dictionary<string, object>();
        it.Add("userId", GameRoot.instance.gamePlayer.userId);
        it.Add("playerId", GameRoot.instance.gamePlayer.playerId);
        it.Add("roleName", GameRoot.instance.gamePlayer.roleName);
        TalkingDataGA.OnEvent("领取月卡奖励", it);
        // Removing the handler before adding it keeps a single subscription, even if the button is
        // pressed again before the reply arrives.
        ActivityManager.Single.ReceiveRechargetCharge_Event -= Single_ReceiveRechargetCharge_Event;
        ActivityManager.Single.ReceiveRechargetCharge_Event += Single_ReceiveRechargetCharge_Event;
        ActivityManager.Single.ReceiveRechargeChargeRequest(dataId);
    }
    void Single_ReceiveRechargetCharge_Event(int state)
    {
        ActivityManager.Single.ReceiveRechargetCharge_Event -= Single_ReceiveRechargetCharge_Event;
        // Only state 0 is handled here; any other state leaves the buttons as they were and keeps
        // no subscription.
        if (state == 0)
        {
            this.btnRecharge.gameObject.SetActive(false);
            this.btnReceive.gameObject.SetActive(false);
            this.textHave.gameObject.SetActive(true);
            //对应的奖励界面展示
            LogicSystem.Single.UpdateGamePlayer_Event += Single_UpdateGamePlayer_Event;
        }
    }
    void Single_UpdateGamePlayer_Event()
    {
        LogicSystem.Single.UpdateGamePlayer_Event -= Single_UpdateGamePlayer_Event;
        // The popup is built after the player update, so it reads UpdatePlayerDataModel.Single
        // holding the updated data. It is parented under the fourth pop-up layer of the UI root.
        Home.StoreSurplusDisplay obj = Instantiate(Resources.Load<Home.StoreSurplusDisplay>("UI/Common/ReceiveUI/Panel_CommReceiveUI"));
        obj.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_FourthHierarchy).transform, false);
        obj.GetUpdateData(UpdatePlayerDataModel.Single, Home.StoreSurplusDisplay.BoxType.NO);
    }

    void OnDestroy()
    {
        ActivityManager.Single.ReceiveRechargetCharge_Event -= Single_ReceiveRechargetCharge_Event;
        LogicSystem.Single.UpdateGamePlayer_Event -= Single_UpdateGamePlayer_Event;
    }

}
