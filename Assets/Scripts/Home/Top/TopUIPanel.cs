/*
 * Shows the cup and team rankings in one widget. Start registers the rank-list handler for message
 * 30064 and requests the cup list, and each tab click sends a new request. The response's type
 * tells the widget which list it received, and the handler is unregistered on destroy.
 */
using System.IO;
using com.storm.message.player;
using Home;
using Message;
using UnityEngine;

/// <summary>
/// 排行榜界面(UI/Top/TopUIPanel): 奖杯榜与战队榜两个页签, 每次切换向服务器请求排行
/// </summary>
public class TopUIPanel : MonoBehaviour
{
    public CupTopUIWidget cupTopUIWidget;

    void Start()
    {
        (GameRoot.instance.currentGameState as HomeSystem).netMsgMap.RegisterEvent(30064, OnRankListResponse);
        OnClickCup();
    }

    void OnDestroy()
    {
        // The current state may no longer be a HomeSystem when the panel is destroyed, so the cast
        // can yield null.
        HomeSystem homeSystem = GameRoot.instance.currentGameState as HomeSystem;
        if (homeSystem != null)
            homeSystem.netMsgMap.UnRegisterMessage(30064, OnRankListResponse);
    }

    public void OnClickCup()
    {
        __SendRankListRequest(RankType.CUP);
    }

    public void OnClickTeam()
    {
        __SendRankListRequest(RankType.UNION);
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }

    void __SendRankListRequest(RankType type)
    {
        RankListRequest request = new RankListRequest { type = type };
        GameRoot.instance.SendData(request.cmd, request, true);
    }

    void OnRankListResponse(MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        RankListResponse response = ProtoMsgHeader.GetMsg<RankListResponse>(memStream, length);
        cupTopUIWidget.Init(response.info, response.type == RankType.CUP);
    }
}
