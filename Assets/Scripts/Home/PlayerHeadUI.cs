/*
 * Runs the home top bar. It shows the gold and gem text, the mail and chat red dots capped at
 * "99+", and button groups that screens switch between. Screens opened from the main panel add
 * themselves to objs. The back-to-main button destroys them, restores the main panel and raises
 * RedDotModel's refresh flag, which MainPannel.Update consumes.
 */
using System.Collections.Generic;
using Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Home
{
    /// <summary>
    /// 主城顶栏(uiRoot第4层): 金币, 钻石, 主界面按钮(聊天, 菜单)与返回主界面按钮
    /// </summary>
    public class PlayerHeadUI : MonoBehaviour
    {
        public GameObject panelButton;      //主界面按钮
        public GameObject panelButton1;     //背包界面按钮
        public GameObject panelSkin;        //皮肤界面按钮
        public GameObject panelBackMain;    //返回主界面
        public GameObject panelGold;
        public GameObject panelGem;
        public GameObject obj_RedMail;      //未读邮件红点
        public GameObject obj_RedChat;      //未读聊天红点
        public Text txt_Gold;
        public Text txt_Gem;
        public Text txt_MailNum;
        public Text txt_ChatNum;

        /// <summary>
        /// 未读聊天数
        /// </summary>
        [System.NonSerialized]
        public int ChatNum;
        /// <summary>
        /// 从主界面打开的界面, 返回主界面时销毁
        /// </summary>
        [System.NonSerialized]
        public List<GameObject> objs = new List<GameObject>();

        public void SetMailNum()
        {
            int num = RedDotModel.Single.Mail_RedDot;
            obj_RedMail.SetActive(num > 0);
            // The red dot shows for any count above 0. For example, 150 displays as "99+" and 0
            // hides the dot.
            txt_MailNum.text = num > 99 ? "99+" : num.ToString();
        }

        public void SetChatNum()
        {
            obj_RedChat.SetActive(ChatNum > 0);
            txt_ChatNum.text = ChatNum > 99 ? "99+" : ChatNum.ToString();
        }

        /// <summary>
        /// 返回主界面: 关闭打开的界面
        /// </summary>
        public void OnClickBackMain()
        {
            foreach (GameObject go in objs)
            {
                // The null check skips screens that already destroyed themselves; Unity reports
                // them as null.
                if (go != null)
                    Destroy(go);
            }
            objs.Clear();
            // This relies on the current state being the HomeSystem.
            MainPannel mainPannel = (GameRoot.instance.currentGameState as HomeSystem).mainPannel;
            mainPannel.OnOpenMainUI();
            panelGold.SetActive(true);
            panelGem.SetActive(true);
            // This flag makes MainPannel.Update refresh the mail and chat counts on the next
            // frame.
            RedDotModel.Single.IsRefRedDot = true;
        }
    }
}
