/*
 * Shows one selectable head icon. Owned icons are clickable; unowned ones show a lock. A click on
 * an owned icon writes its id into the panel and asks the head manager to switch to it. A click on
 * an unowned one shows the language text for the not-owned error code.
 */
using Logic;
using Table;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 头像选择格: 未拥有的置灰; 点击已拥有的头像请求换成它
/// </summary>
public class HeadIconUIItem : MonoBehaviour
{
    public Image img_Icon;
    public GameObject obj_Lock;
    private HeadDataTable.Config __config;
    private bool __isOwned;
    private HeadIconPanel __panel;

    public void Init(HeadDataTable.Config config, bool isOwned, HeadIconPanel panel)
    {
        __config = config;
        __isOwned = isOwned;
        __panel = panel;
        img_Icon.sprite = Resources.Load<Sprite>(config.resourceAdress);
        obj_Lock.SetActive(!isOwned);
    }

    public void OnClick()
    {
        if (!__isOwned)
        {
            Home.MessageBox.Instance().ShowMsgBox(CommMethod.GetStrLanguage((int)com.storm.message.ErrorCode.HEAD_NOT_OWNED));
            return;
        }
        // The id is stored on the panel before the request, so the panel holds the chosen head
        // while the reply is pending.
        __panel.headId = __config.id.ToString();
        GameRoot.instance.gamePlayer.headManager.Request_OnModifyHead(__panel.headId);
    }
}
