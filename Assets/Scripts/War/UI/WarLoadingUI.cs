/*
 * Loading screen with one card per player. Create builds every card from the mode's user list and
 * files it under the player's sid, and OnRoleLoadProgress later looks the card up by sid to update
 * its bar.
 */
using System.Collections.Generic;
using Logic;
using Table;
using UnityEngine;
using War.GameMode;

namespace War.UI
{
    /// <summary>
    /// 战斗加载界面：每个玩家一张卡片显示其加载进度
    /// </summary>
    public class WarLoadingUI : MonoBehaviour
    {
        public const string RES_NAME = "UI/War/WarLoadingUI";
        public const string ITEM_RES_NAME = "UI/War/WarLoadingUIRoleItem";

        public Transform uiRoleContent;

        private Dictionary<int, WarLoadingUIRoleItem> __roleItems = new Dictionary<int, WarLoadingUIRoleItem>();

        public static WarLoadingUI Create(WarGameMode.ModeData modeData)
        {
            WarLoadingUI ui = Instantiate(Resources.Load<WarLoadingUI>(RES_NAME), GameRoot.instance.uiRoot.GetChild(CommStaticVariable.PopUp_FourthHierarchy), false);
            WarLoadingUIRoleItem itemSource = Resources.Load<WarLoadingUIRoleItem>(ITEM_RES_NAME);
            // Each card shows the player's name and level, plus the localized hero name and hero
            // icon from the user's RoleTable row.
            foreach (WarGameMode.UserInfo user in modeData.totalUserInfo)
            {
                WarLoadingUIRoleItem item = Instantiate(itemSource, ui.uiRoleContent, false);
                item.uiPlayerName.text = user.playerName;
                item.uiRoleLevel.text = user.level.ToString();
                RoleTable.Config hero = GameTableManager.instance.GetTable<RoleTable>().configs[user.configIndex];
                item.uiRoleName.text = CommMethod.GetStrLanguage(hero.nameIndex);
                item.uiRoleImage.sprite = Resources.Load<Sprite>(hero.icon);
                // Keyed by sid so progress updates can find the card. A repeated sid replaces the
                // dictionary entry, and the earlier card stays on screen without further updates.
                ui.__roleItems[user.sid] = item;
            }
            return ui;
        }

        /// <summary>
        /// 玩家加载进度（0-1）
        /// </summary>
        public void OnRoleLoadProgress(ushort playerSid, float progress)
        {
            WarLoadingUIRoleItem item;
            // Progress for a sid with no card is ignored.
            if (__roleItems.TryGetValue(playerSid, out item)) item.SetProgress(progress);
        }
    }
}
