/*
 * Shows short text messages. A lazily created single instance instantiates a fresh MsgBox prefab
 * on the top UI layer for each call, writes the text into it and returns it to the caller.
 */
using UnityEngine;
using Logic;

namespace Home
{
    /// <summary>
    /// 提示框: 在顶层显示一条提示(MsgBox, 1.5秒后自动关闭)
    /// </summary>
    public class MessageBox
    {
        private static MessageBox sm_instance;

        public static MessageBox Instance()
        {
            if (sm_instance == null)
                sm_instance = new MessageBox();
            return sm_instance;
        }

        /// <summary>
        /// 显示提示文字, 返回提示框
        /// </summary>
        public MsgBox ShowMsgBox(string text)
        {
            // Every call makes a new box; earlier boxes are not reused or closed here.
            GameObject go = Object.Instantiate(Resources.Load<GameObject>(CommStaticVariable.UI_MsgBox));
            go.transform.SetParent(GameRoot.instance.uiRoot.GetChild(CommStaticVariable.Top_Hierarchy), false);
            MsgBox msgBox = go.GetComponent<MsgBox>();
            // If the prefab lacks the component, one is added so that a MsgBox can still be
            // returned.
            if (msgBox == null)
                msgBox = go.AddComponent<MsgBox>();
            msgBox.Text_Msg.text = text;
            return msgBox;
        }
    }
}
