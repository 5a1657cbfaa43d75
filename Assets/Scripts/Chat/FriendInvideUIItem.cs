/*
 * Init looks up the friend by id in the friends manager map, stores that FriendInfo and loads the
 * head sprite through the head table. ChangeState reads only the stored info, so it must not run
 * before Init. It maps Battling and InRoom to their own texts and every other state to a third
 * text. It also shows the do-not-disturb marker from the flag.
 */
using Logic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 聊天界面在线好友页签的一行: 头像, 名字, 状态与免打扰标记
/// </summary>
public class FriendInvideUIItem : MonoBehaviour
{
    public Image img_Icon;
    public Text txt_Name;
    public TextMeshProUGUI txt_State;
    public GameObject obj_NoDisturb;

    FriendInfo __friendInfo;

    public void Init(string playerId)
    {
        __friendInfo = GameRoot.instance.gamePlayer.friendsManager.FriendInfoMap[playerId];
        txt_Name.text = __friendInfo.Name;
        // Head is parsed as an int table id; int.Parse throws FormatException if it is not
        // numeric.
        img_Icon.sprite = Resources.Load<Sprite>(Table.GameTableManager.instance.GetTable<Table.HeadDataTable>().GetModelById(int.Parse(__friendInfo.Head)).resourceAdress);
        ChangeState();
    }

    /// <summary>
    /// 按好友当前状态刷新
    /// </summary>
    public void ChangeState()
    {
        switch (__friendInfo.State)
        {
            case com.storm.message.FriendState.Battling:
                txt_State.text = CommMethod.GetStrLanguage(130516);
                break;
            case com.storm.message.FriendState.InRoom:
                txt_State.text = CommMethod.GetStrLanguage(130519);
                break;
            default:
                txt_State.text = CommMethod.GetStrLanguage(130509);
                break;
        }
        obj_NoDisturb.SetActive(__friendInfo.DoNotDisturb);
    }
}
