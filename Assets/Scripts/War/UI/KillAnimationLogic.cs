/*
 * Queues kill notices and plays them one at a time. Each kill event from the KillSystem becomes a
 * KillNode with the killer's side, both hero icons and a streak count. __PlayNext shows the next
 * notice on a KillAnimationUI created on first use. That UI calls PlayComplete when done, which
 * either starts the next notice or hides the UI once the queue is empty. __isPlaying keeps new
 * events from interrupting a notice in progress.
 */
using System.Collections.Generic;
using UnityEngine;
using Table;
using War.GameMode;

namespace War.UI
{
    /// <summary>
    /// 击杀提示：按击杀顺序排队，一条播完（KillAnimationUI 回调 PlayComplete）再播下一条，播完隐藏
    /// </summary>
    public class KillAnimationLogic
    {
        private class KillNode
        {
            public int killCampType;            //0 我方击杀，1 敌方击杀
            public string killHeroIcon;
            public string deadHeroIcon;
            public int xNum;                    //连杀数
        }

        private Queue<KillNode> __nodes = new Queue<KillNode>();
        private KillAnimationUI __ui;
        private bool __isPlaying;
        private int __camp;
        private WarLogic __mainLogic;
        private KillSystem __killSystem;

        public void OnInit(int camp, WarLogic mainLogic, KillSystem killSystem)
        {
            __camp = camp;
            __mainLogic = mainLogic;
            __killSystem = killSystem;
            killSystem.killRoleCompleteHandler += OnKillRoleComplete;
        }

        private void OnKillRoleComplete(int killRoleIndex, int deadPlayerIndex, List<int> assisPlayerIndices)
        {
            // Kills with no killer (index -1) get no notice.
            if (killRoleIndex < 0) return;
            RoleTable roleTable = GameTableManager.instance.GetTable<RoleTable>();
            WarRole killer = __mainLogic.warRoles[killRoleIndex];
            WarPlayer killPlayer = killer as WarPlayer;
            KillNode node = new KillNode();
            node.killCampType = killer.camp == __camp ? 0 : 1;
            node.killHeroIcon = roleTable.configs[killer.configIndex].icon;
            node.deadHeroIcon = roleTable.configs[__mainLogic.GetWarPlayerByIndex(deadPlayerIndex).configIndex].icon;
            // Only a player killer has a kill streak; any other killer counts as 1.
            node.xNum = killPlayer == null ? 1 : __killSystem.playerNodes[killPlayer.playerIndex].continuousKillNum;
            __nodes.Enqueue(node);
            if (!__isPlaying) __PlayNext();
        }

        /// <summary>
        /// 一条击杀提示播完
        /// </summary>
        public void PlayComplete()
        {
            __isPlaying = false;
            // Hiding happens first, and __PlayNext then returns at once on the empty queue.
            if (__nodes.Count == 0) __ui.gameObject.SetActive(false);
            __PlayNext();
        }

        private void __PlayNext()
        {
            if (__nodes.Count == 0) return;
            if (__ui == null)
            {
                __ui = Object.Instantiate(Resources.Load<KillAnimationUI>(KillAnimationUI.RES_NAME), GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_ThirdHierarchy), false);
                // The UI needs this back reference to report PlayComplete.
                __ui.ownerLogic = this;
            }
            KillNode node = __nodes.Dequeue();
            __isPlaying = true;
            __ui.gameObject.SetActive(true);
            __ui.PlayKillAnimation(node.killCampType, node.killHeroIcon, node.deadHeroIcon, node.xNum);
        }

        public void Destroy()
        {
            // Unsubscribes, destroys the UI and drops queued notices, so no further notices play.
            if (__killSystem != null) __killSystem.killRoleCompleteHandler -= OnKillRoleComplete;
            if (__ui != null) Object.Destroy(__ui.gameObject);
            __ui = null;
            __nodes.Clear();
        }
    }
}
