/*
 * Create instantiates the panel on the top UI layer, and Init sets options and returns this for
 * chaining. StartShow is a coroutine the caller must start. It adds one item per entry of
 * UpdatePlayerDataModel.Single.rewards, 0.3 s apart, then polls each frame until OnClickClose sets
 * the flag. It then destroys the panel and calls the action. A close clicked before all items
 * appear takes effect only after the loop ends.
 */
using System;
using System.Collections;
using DG.Tweening;
using Logic;
using UnityEngine;

namespace CommonUI
{
    /// <summary>
    /// 获得奖励界面(顶层): 逐个显示刚获得的奖励, 点击关闭后回调
    /// </summary>
    public class CommonRewardPanel : MonoBehaviour
    {
        public Transform tran_Parent;
        private bool __isMoveUp;
        private Action __action;
        private bool __isClose;

        public static CommonRewardPanel Create()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("UI/Common/CommonRewardPanel"), GameRoot.instance.uiRoot.GetChild(CommStaticVariable.Top_Hierarchy), false);
            return go.GetComponent<CommonRewardPanel>();
        }

        /// <summary>
        /// isMoveUp: 奖励出现时上移; action: 关闭后回调
        /// </summary>
        public CommonRewardPanel Init(bool isMoveUp = true, Action action = null)
        {
            __isMoveUp = isMoveUp;
            __action = action;
            return this;
        }

        public IEnumerator StartShow()
        {
            foreach (string reward in UpdatePlayerDataModel.Single.rewards)
            {
                // The kind is the text before the first '#'. "hero" and "skillItem" use the
                // hero-and-skill prefab, and any other kind uses the currency prefab.
                string kind = reward.Split('#')[0];
                bool isHero = kind == "hero" || kind == "skillItem";
                GameObject go = Instantiate(Resources.Load<GameObject>(CommStaticVariable.UI_Mall + (isHero ? "MallHeroAndSkillUIItem" : "MallCurrencyUIItem")), tran_Parent, false);
                // Both branches are stored as MallCurrencyUIItem, which compiles only because
                // MallHeroAndSkillUIItem is one.
                MallCurrencyUIItem item = isHero ? go.GetComponent<MallHeroAndSkillUIItem>() : go.GetComponent<MallCurrencyUIItem>();
                item.InitMail(reward, false);
                if (__isMoveUp)
                    go.transform.DOBlendableLocalMoveBy(new Vector3(0, 100, 0), 0.3f);
                yield return new WaitForSeconds(0.3f);
            }
            while (!__isClose)
                yield return null;
            // Unity defers Destroy to the end of the frame, so the action below still runs.
            Destroy(gameObject);
            if (__action != null)
                __action();
        }

        public void OnClickClose()
        {
            __isClose = true;
        }
    }
}
