/*
 * A message UI node that removes its own game object 1.5 seconds after Start.
 */
using UnityEngine;
using TMPro;

namespace Home
{
    public class MsgBox : PFUI.TUINode<MsgBox>
    {
        public const string HomeUI_Name = "MsgBox";
        public TextMeshProUGUI Text_Msg;

        private void Start()
        {
            // Invoke finds Close by its string name, so renaming Close stops the timed removal.
            Invoke("Close", 1.5f);
        }

        void Close()
        {
            Destroy(this.gameObject);
        }

        void OnDestroy()
        {
        }
    }
}
