/*
 * Gives a hero selection popup with a countdown. Create builds the node through the UI node
 * system, stores the remaining time and shows it, and attaches it to the popup layer when it has
 * no parent yet. Each frame, Update counts the time down and shows it rounded up to whole seconds.
 * OnReliveRole hides the popup.
 */
using UnityEngine;
using PFUI;
using UnityEngine.UI;
using War.ClientMode.FrameInput;
using War.ClientMode;
using War.GameMode;
using Table;
using Utils;
using System.IO;

namespace War.UI
{
    public class FlagWarRoleSelectUI : TUINode<FlagWarRoleSelectUI>
    {
        public const string RES_NAME = "UI/War/FlagHeroSelectUI";
        /// <summary>
        /// These are index constants for the selection sprites and selection states.
        /// </summary>
        public const int SELF_SPRITE_INDEX = 0;
        public const int NORMAL_SELECT = 0;
        public const int ENSURE_SELECT = 1;

        private class SelectRoleNode
        {
            public Image uiBK;
            public Image uiRoleIcon;
        }

        public Text uiLastTime;
        public WarRoleSelectItem roleItemFactory;
        public RectTransform uiRoleContent;
        public ToggleGroup uiRoleSelectGroup;
        public Transform[] selfSelectRoleNodes;
        public Transform[] enemySelectRoleNodes;
        public Sprite selfSelectRoleSprite;

        public IWarFrameInput warFrameInput;

        private float __lastTime;
        private bool __isInvert;
        private System.Collections.Generic.List<SelectRoleNode> __selectNodes;
        private int[] __currentPlayerSelectIndex;
        private System.Collections.Generic.Dictionary<int, int> __config2IndexMap;
        private System.IO.BinaryWriter __frameStream;
        private System.IO.MemoryStream __writeMem;
        public static FlagWarRoleSelectUI Create(float lastTime)
        {
            var result = UINodeSystem.instance.CreateUINode<FlagWarRoleSelectUI>(RES_NAME);
            // The countdown is stored before ShowUI, so it already has its value when the popup
            // first appears.
            result.__lastTime = lastTime;
            result.ShowUI(true);

            // The node is parented to the popup layer only when the UI system left it without a
            // parent, and its local layout is kept.
            if (result.transform.parent == null)
                result.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy), false);

            return result;
        }

        private void OnReliveRole(WarRole warRole)
        {
            // The popup hides when the role is revived. The WarRole argument is not read.
            ShowUI(false);
        }

        private void Update()
        {
            // The countdown stops once it reaches zero or below, and the text keeps the last value
            // it showed.
            if (__lastTime > 0f)
            {
                __lastTime -= Time.deltaTime;
                // The time is rounded up, so 4.2 seconds left shows "5" and 0.1 shows "1".
                uiLastTime.text = Mathf.CeilToInt(__lastTime).ToString();
            }

        }
    }
}
