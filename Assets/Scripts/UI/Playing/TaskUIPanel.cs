/*
 * Mode selection panel. Start subscribes to the change-mode reply and builds one
 * PlayingMethodUIItem for each WarModeTable row, plus a final coming-soon item. Choosing a mode
 * sends a change request for the current room. A successful reply stores the new mode id in the
 * room info and closes the panel.
 */
using System.IO;
using com.storm.message;
using com.storm.message.pvp;
using Home;
using Logic;
using Table;
using UnityEngine;

/// <summary>
/// 玩法选择界面: 每个玩法一项(PlayingMethodUIItem)和一个敬请期待项; 房主选择后由服务器切换房间的玩法
/// </summary>
public class TaskUIPanel : MonoBehaviour
{
    public Transform obj_Content;

    void Start()
    {
        (GameRoot.instance.currentGameState as HomeSystem).netMsgMap.RegisterEvent(36004, OnBattleChangeModeResponse);
        int count = GameTableManager.instance.GetTable<WarModeTable>().configs.Count;
        // Runs count + 1 times, and the extra pass gets index -1; for example, 3 modes give Mode0,
        // Mode1, Mode2 and Mode-1.
        for (int i = 0; i <= count; i++)
        {
            int index = i < count ? i : -1;
            GameObject go = Instantiate(Resources.Load<GameObject>("UI/Playing/PlayingMethodUIItem"), obj_Content, false);
            go.name = "Mode" + index;
            go.GetComponent<PlayingMethodUIItem>().Init(index, this);
        }
    }

    void OnDestroy()
    {
        HomeSystem homeSystem = GameRoot.instance.currentGameState as HomeSystem;
        // Skips unregistering when the current game state is no longer a HomeSystem.
        if (homeSystem != null)
            homeSystem.netMsgMap.UnRegisterMessage(36004, OnBattleChangeModeResponse);
    }

    public void onBackClick()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 请求把房间切换到该玩法
    /// </summary>
    public void BattleChangeModeRequest(string warModeId)
    {
        BattleChangeModeRequest request = new BattleChangeModeRequest { roomId = GameRoot.instance.gamePlayer.roomMsgInfo.roomId, warModeId = warModeId };
        GameRoot.instance.SendData(request.cmd, request, true);
    }

    void OnBattleChangeModeResponse(MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        BattleChangeModeResponse response = Message.ProtoMsgHeader.GetMsg<BattleChangeModeResponse>(memStream, length);
        // When the state is rejected, the panel stays open and the room's mode is left unchanged.
        if (CommMethod.CheckState(response.state))
        {
            GameRoot.instance.gamePlayer.roomMsgInfo.warModeId = response.warModeId;
            onBackClick();
        }
    }
}
