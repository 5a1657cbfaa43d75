/*
 * Init takes the current game state as a HomeSystem, registers for the player details response and
 * sends the request. The response handler calls DestroyLoading, unregisters and, if CheckState
 * fails, closes the window. Otherwise it fills in the head, name, level and cup. OnDestroy
 * unregisters again, so a window closed before the reply gets no callback.
 */
using System.IO;
using com.storm.message;
using com.storm.message.friend;
using Home;
using Logic;
using Message;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家信息窗口: 向服务器查询玩家的头像, 名字, 等级与杯数
/// </summary>
public class FriendInfoUIWindow : MonoBehaviour
{
    public Image img_Icon;
    public Text txt_Name;
    public TextMeshProUGUI txt_Level;
    public TextMeshProUGUI txt_Cup;

    HomeSystem __system;

    public void Init(string playerId, bool isTeammate)
    {
        __system = GameRoot.instance.currentGameState as HomeSystem;
        __system.netMsgMap.RegisterEvent((int)FriendProtocol.PLAYER_DETAILS_RESPONSE, OnPlayerDetailsResponse);
        var request = new PlayerDetailsRequest { playerId = playerId };
        GameRoot.instance.SendData(request.cmd, request, true);
    }

    void OnPlayerDetailsResponse(MemoryStream memStream, int length)
    {
        GameRoot.instance.DestroyLoading(false);
        __system.netMsgMap.UnRegisterMessage((int)FriendProtocol.PLAYER_DETAILS_RESPONSE, OnPlayerDetailsResponse);
        var response = ProtoMsgHeader.GetMsg<PlayerDetailsResponse>(memStream, length);
        if (!CommMethod.CheckState(response.state))
        {
            OnClickClose();
            return;
        }
        PlayerDetailsMsgInfo info = response.info;
        // The head string is parsed as an int table id; int.Parse throws FormatException if it is
        // not numeric.
        img_Icon.sprite = Resources.Load<Sprite>(Table.GameTableManager.instance.GetTable<Table.HeadDataTable>().GetModelById(int.Parse(info.head)).resourceAdress);
        txt_Name.text = info.name;
        txt_Level.text = info.level.ToString();
        txt_Cup.text = info.cup.ToString();
    }

    void OnDestroy()
    {
        __system.netMsgMap.UnRegisterMessage((int)FriendProtocol.PLAYER_DETAILS_RESPONSE, OnPlayerDetailsResponse);
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }
}
