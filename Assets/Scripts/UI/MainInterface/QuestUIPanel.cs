/*
 * Quest panel on the home screen. Start switches the head bar to its back button, adds this panel
 * to the objects that button closes, subscribes to the quest list and claim replies, and then
 * requests the list. Each reply clears the loading overlay; a successful claim marks the quest
 * claimed without requesting the list again. OnDestroy removes both handlers.
 */
using System.IO;
using com.storm.message.activity;
using com.storm.message.player;
using Home;
using Logic;
using UnityEngine;

/// <summary>
/// 任务界面(点主界面的玩家名打开): 唯一的任务"打一场对战", 完成后可领取(Obj_Unclaimed), 领取后显示已领取(Obj_Have);
/// 打开时顶栏显示返回主界面按钮, 由它关闭
/// </summary>
public class QuestUIPanel : MonoBehaviour
{
    public GameObject obj_Unclaimed;
    public GameObject obj_Have;

    private HomeSystem __homeSystem;

    private void Start()
    {
        __homeSystem = GameRoot.instance.currentGameState as HomeSystem;
        __homeSystem.mainPannel.playerHeadUI.panelButton.SetActive(false);
        __homeSystem.mainPannel.playerHeadUI.panelBackMain.SetActive(true);
        __homeSystem.mainPannel.playerHeadUI.objs.Add(gameObject);
        __homeSystem.netMsgMap.RegisterEvent(30056, OnQuestListResponse);
        __homeSystem.netMsgMap.RegisterEvent(30058, OnReceiveQuestResponse);
        GrowQuestListRequest request = new GrowQuestListRequest();
        GameRoot.instance.SendData(request.cmd, request, true);
    }

    private void OnDestroy()
    {
        __homeSystem.netMsgMap.UnRegisterMessage(30056, OnQuestListResponse);
        __homeSystem.netMsgMap.UnRegisterMessage(30058, OnReceiveQuestResponse);
    }

    private void OnQuestListResponse(MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        __ShowState(Message.ProtoMsgHeader.GetMsg<GrowQuestListResponse>(memStream, length).state);
    }

    private void __ShowState(int state)
    {
        // Any state other than RECEIVE or HAS_RECEIVED hides both markers.
        obj_Unclaimed.SetActive(state == (int)RECEIVE_STATE.RECEIVE);
        obj_Have.SetActive(state == (int)RECEIVE_STATE.HAS_RECEIVED);
    }

    /// <summary>
    /// 领取任务奖励
    /// </summary>
    public void OnClickReceive()
    {
        ReceiveGrowQuestRequest request = new ReceiveGrowQuestRequest();
        GameRoot.instance.SendData(request.cmd, request, true);
    }

    private void OnReceiveQuestResponse(MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        // Only a state that CheckState accepts marks the quest claimed; otherwise both markers
        // stay as they were.
        if (CommMethod.CheckState(Message.ProtoMsgHeader.GetMsg<ReceiveGrowQuestResponse>(memStream, length).state))
            __ShowState((int)RECEIVE_STATE.HAS_RECEIVED);
    }
}
