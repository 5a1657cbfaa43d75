/*
 * Boss-mode header bar showing both team scores, the remaining time, and a pop-up for each
 * completed flower capture. Create records the local camp, and OnInit must follow: it finds the
 * BossGameMode, subscribes to its score and flower events and draws the first scores. Update then
 * refreshes the clock every frame, and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using PFUI;
using War.GameMode;

namespace War.UI
{
    /// <summary>
    /// Boss玩法的主信息栏：我方、敌方的队伍分数和比赛剩余时间
    /// </summary>
    public class FlagMainInfo2 : MonoBehaviour
    {
        public const string RES_NAME = "UI/War/FlagMainInfo2";

        public Text uiSelfScore;
        public Text uiEnemyScore;
        public Text uiTime;
        /// <summary>
        /// 占领花的提示（0 我方占领，1 敌方占领）和提示的父节点
        /// </summary>
        public FlowerEventItem[] flowerItemFactories;
        public Transform uiFlowerEvents;

        private int __camp;
        private BossGameMode __mode;

        /// <summary>
        /// camp：本地玩家的阵营（显示为我方）
        /// </summary>
        public static FlagMainInfo2 Create(int camp)
        {
            FlagMainInfo2 ui = Instantiate(Resources.Load<FlagMainInfo2>(RES_NAME), GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy), false);
            ui.__camp = camp;
            return ui;
        }

        public void OnInit()
        {
            // The cast throws if the current game mode is not a BossGameMode.
            __mode = (BossGameMode)GameWarSystem.GetWarSystem().clientMode.gameMode;
            __mode.teamScoreChangedHandler += OnTeamScoreChanged;
            __mode.flowerCampOccCompleteEventHandler += OnFlowerCampComplete;
            OnTeamScoreChanged(__camp, __mode.teamScore[__camp]);
        }

        private void OnTeamScoreChanged(int camp, int score)
        {
            uiSelfScore.text = __mode.teamScore[__camp].ToString();
            // Both texts are reread from teamScore whatever the arguments say. The enemy side is 1
            // - __camp, so camps must be 0 and 1.
            uiEnemyScore.text = __mode.teamScore[1 - __camp].ToString();
        }

        private void OnFlowerCampComplete(int flowerIndex, int camp)
        {
            // Factory 0 is used for captures by the local camp and factory 1 for the other camp.
            FlowerEventItem.CreateFlowerItem(flowerItemFactories[camp == __camp ? 0 : 1]).transform.SetParent(uiFlowerEvents, false);
        }

        /// <summary>
        /// 点主信息栏：打开或关闭队伍详情（击杀、助攻、个人分、天赋）
        /// </summary>
        public void OnClickTeamInfo()
        {
            TeamInfoUI ui = UINodeSystem.instance.GetUINode<TeamInfoUI>();
            // The team panel is created once, hidden, and after that each click toggles it.
            if (ui == null)
            {
                ui = UINodeSystem.instance.CreateUINode<TeamInfoUI>(TeamInfoUI.RES_NAME);
                ui.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy), false);
                ui.gameObject.SetActive(false);
            }
            ui.ShowUI(!ui.isShow);
        }

        private void Update()
        {
            if (__mode == null) return;
            int time = Mathf.Max(0, __mode.timeLast.toInt());
            // Seconds left are clamped at 0 and shown as minutes and seconds, e.g. 125 gives
            // 02:05.
            uiTime.text = string.Format("{0:D2}:{1:D2}", time / 60, time % 60);
        }

        private void OnDestroy()
        {
            if (__mode == null) return;
            __mode.teamScoreChangedHandler -= OnTeamScoreChanged;
            __mode.flowerCampOccCompleteEventHandler -= OnFlowerCampComplete;
        }
    }
}
