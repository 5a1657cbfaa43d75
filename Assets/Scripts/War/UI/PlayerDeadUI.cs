/*
 * Shows a role's revive countdown as a sprite digit on a popup layer. OnRoleReliveTimeChanged
 * rounds the remaining seconds up, so 2.3 becomes 3. Only when that whole number changes does it
 * swap in numberSprites at that index and replay the "shuji" animator state. numberSprites
 * therefore needs an entry for every value that can arrive, from 0 upward.
 */
using UnityEngine;
using UnityEngine.UI;

using War;

namespace War.UI
{
    public class PlayerDeadUI : MonoBehaviour
    {

        public Sprite[] numberSprites;
        public Image uiImage;

        private int __currentLastTime;
        private Animator __animator;

        private int __idKey;
        private int __nameHash;

        private void Awake()
        {
            // Starting at -1 forces the first call to update, since CeilToInt of a non-negative
            // time is never -1.
            __currentLastTime = -1;
            __idKey = Animator.StringToHash("shuji");
            __nameHash = Animator.StringToHash("Root");
            __animator = uiImage.GetComponent<Animator>();

        }

        /// <summary>
        /// 创建角色复活倒计时的UI提示
        /// </summary>
        /// <returns></returns>
        public static PlayerDeadUI Create()
        {
            PlayerDeadUI pui = Resources.Load<PlayerDeadUI>("UI/War/PlayerDeadUI");
            pui = Object.Instantiate(pui);
            pui.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_ThirdHierarchy), false);
            return pui;
        }

        public void OnRoleReliveTimeChanged(float lastTime)
        {
            int newTime = Mathf.CeilToInt(lastTime);
            if(newTime != __currentLastTime)
            {
                __currentLastTime = newTime;
                uiImage.sprite = numberSprites[__currentLastTime];
                __animator.Play(__idKey);
            }
        }
    }
}
