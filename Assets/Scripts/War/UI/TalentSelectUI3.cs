/*
 * Shows the talent chosen for the current talent slot on the hero portrait. When shown, it
 * subscribes to the local player's talent changes and refreshes. Refresh reads the player's saved
 * talent choice for the current slot, falling back to the first talent. It places a talent effect
 * with that talent's buff icon in the slot, then sends the choice to frame input. When the
 * player's talent count drops to zero, the UI starts hiding.
 */
using PFUI;
using Table;
using Game;
using UnityEngine;
using War.ClientMode;
using War.ClientMode.FrameInput;
using War.GameMode;
using UnityEngine.UI;
using DG.Tweening;
using Skill;

namespace War.UI
{
    /// <summary>
    /// 头像上的天赋选择系统
    /// </summary>
    public class TalentSelectUI3 : TUINode<TalentSelectUI3>
    {
        /// <summary>
        /// This is the Resources path of the talent UI prefab. RES_TALENT_EFFECT is the effect
        /// prefab placed over each talent icon.
        /// </summary>
        public const string RES_NAME = "UI/War/TianfuNew";
        private const string RES_TALENT_EFFECT = "UI/AniPreabs/tianfu/tianfu";

        public Image[] uiTalentIcon;

        /// <summary>
        /// These are the buff table indices of the talents that can be chosen for the current slot.
        /// Refresh fills them from the mode config.
        /// </summary>
        private int[] __buffConfigIndices;

        private void Awake()
        {
        }

        public override void ShowUI(bool isShow)
        {
            var clientMode = (GameRoot.instance.currentGameState as GameWarSystem).clientMode;
            if (isShow)
            {
                base.ShowUI(isShow);

                clientMode.clientPlayer.playerSetTalentHandler += OnTalentCountChanged;
                Refresh();
            }
            else
            {
                // Hiding only unsubscribes here. The node itself is hidden when OnHidePlayComplete
                // calls the base ShowUI(false).
                clientMode.clientPlayer.playerSetTalentHandler -= OnTalentCountChanged;
            }
        }
        
        public void OnHidePlayComplete()
        {
            base.ShowUI(false);
        }

        private void Refresh()
        {
            var mainLogic = GameWarSystem.GetMainLogic();
            var warPlayer = mainLogic.GetWarPlayerByIndex(GameRoot.instance.gamePlayer.warRoleIndex);
            var modeConfig = GameWarSystem.GetWarSystem().clientMode.modeConfig;
            var userInfo = GameWarSystem.GetWarSystem().clientMode.gameMode.modeData.totalUserInfo[warPlayer.playerIndex];
            // The talent options for the slot come from the mode config and are indexed by the
            // player's currently used talent slot.
            __buffConfigIndices = modeConfig.talentLevelIndices[warPlayer.currentUsedTalent];

            // The saved choice is used only when user info exists and its talent list has an entry
            // for this slot.
            if ((userInfo != null) && (userInfo.talentList != null) && (userInfo.talentList.Count > warPlayer.currentUsedTalent))
            {
                int addTalentIndex = 0;
                // When the stored text is not a number, TryParse leaves the index at 0, so the
                // first talent is used after the error log. For example, "2" selects option 2 of
                // the slot's list.
                if (!int.TryParse(userInfo.talentList[warPlayer.currentUsedTalent], out addTalentIndex))
                    Debug.LogError("转换天赋时出错");

                SetTalentIcon(addTalentIndex, warPlayer.currentUsedTalent);
                OnSelectTalent(addTalentIndex);
            }
            else
            {
                // The error is logged only once the player is past the talent-selection guide
                // step. Earlier, falling back to the first talent is expected.
                if (GameRoot.instance.gamePlayer.guideStep > GuideSubSystem.EGuideStep.WarSelectTalent)
                    Debug.LogError("自动添加天赋时出错,自动添加第一个天赋");
                SetTalentIcon(0, warPlayer.currentUsedTalent);
                OnSelectTalent(0);
            }
        }
              

        private void SetTalentIcon(int addTalentIndex, int currentUsedTalent)
        {
            var buffTable = GameTableManager.instance.GetTable<BuffTable>();

            var talentEffect = Resources.Load<GameObject>(RES_TALENT_EFFECT);

            if (talentEffect == null)
            {
                Debug.LogError("实例化天赋动画失败");
                return;
            }
            // Every call creates a new effect instance under the slot's icon. Refreshing the same
            // slot more than once stacks instances.
            talentEffect = GameObject.Instantiate(talentEffect);

            talentEffect.transform.SetParent(uiTalentIcon[currentUsedTalent].transform, false);
            // addTalentIndex must be within the slot's option list, because it indexes
            // __buffConfigIndices directly.
            var buffConfig = buffTable.configs[__buffConfigIndices[addTalentIndex]];
            if (buffConfig == null) {
                Debug.LogError("buffConfig为空");
                return;
            }

            // The icon goes on the "tianfudi" child of the effect. If that child or its Image is
            // missing, the effect stays without the talent icon.
            var targetNode = talentEffect.transform.Find("tianfudi");
            var targetImage = targetNode == null ? null : targetNode.GetComponent<Image>();
            if(targetImage == null)
            {
                Debug.LogError("获取动画的替代图片失败");
                return;
            }

            targetImage.sprite = GameUtils.GameTools.GetResource<Sprite>(buffConfig.icon);
        }
        private void OnTalentCountChanged(WarPlayer warPlayer)
        {
            // A talent count of zero starts the hide. Any other count refreshes the slot display.
            if (warPlayer.currentTalentCount == 0)
                ShowUI(false);
            else
                Refresh();
        }
        public void OnSelectTalent(int index)
        {
            var clientMode = (GameRoot.instance.currentGameState as GameWarSystem).clientMode;
            var warFrameInput = clientMode.warFrameInput;

            // The choice is dropped when no frame input is set.
            if (warFrameInput != null)
                warFrameInput.OnAddTalent(index);
        }
    }
}
